// Stand-in of the CAD host's drawing database: objects kept in memory by handle, a model space, one
// paper-space layout, a layer table, and transactions that commit or roll back what was opened for
// write or added in them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1,
        ForNotify = 2
    }

    public struct Handle
    {
        public long Value { get; }

        public Handle(long value) { Value = value; }

        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        private readonly Database db;
        private readonly long handle;

        internal ObjectId(Database database, long handleValue) { db = database; handle = handleValue; }

        public static ObjectId Null => default(ObjectId);
        public bool IsNull => db == null;
        public bool IsValid => db != null && db.Objects.ContainsKey(handle);
        public Database Database => db;
        public Handle Handle => new Handle(handle);

        /// <summary>Opens the object in the database's top transaction, as the host requires.</summary>
        public DBObject GetObject(OpenMode mode)
        {
            if (!IsValid) throw new InvalidOperationException("eNullObjectId");
            return db.TransactionManager.TopTransaction.GetObject(this, mode);
        }

        internal DBObject Resolve() => IsValid ? db.Objects[handle] : null;

        public bool Equals(ObjectId other) => db == other.db && handle == other.handle;
        public override bool Equals(object obj) => obj is ObjectId other && Equals(other);
        public override int GetHashCode() => handle.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
        public override string ToString() => "(" + handle.ToString("X") + ")";
    }

    public class ObjectIdCollection : IEnumerable<ObjectId>
    {
        private readonly List<ObjectId> ids = new List<ObjectId>();

        public int Count => ids.Count;
        public ObjectId this[int index] => ids[index];
        public int Add(ObjectId id) { ids.Add(id); return ids.Count - 1; }
        public IEnumerator<ObjectId> GetEnumerator() => ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => ids.GetEnumerator();
    }

    public abstract class DBObject
    {
        public ObjectId ObjectId { get; internal set; }
        public ObjectId Id => ObjectId;
        public ObjectId OwnerId { get; internal set; }
        public Handle Handle => ObjectId.Handle;
        public Database Database => ObjectId.Database;

        /// <summary>Asks the top transaction to keep a copy, so an abort can roll back the changes.</summary>
        public void UpgradeOpen()
        {
            // Only a snapshot is taken here. The object's open state is not tracked, so upgrading
            // an object that is already open for write gives no error.
            if (!ObjectId.IsNull) Database.TransactionManager.TopTransaction.Track(this);
        }

        internal DBObject Snapshot()
        {
            var copy = (DBObject)MemberwiseClone();
            copy.CopyCollections();
            return copy;
        }

        /// <summary>Gives a snapshot its own copies of the lists it holds.</summary>
        protected virtual void CopyCollections() { }

        internal void RestoreFrom(DBObject snapshot)
        {
            for (var t = GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(this, f.GetValue(snapshot));
        }
    }

    public struct Extents3d
    {
        public Geometry.Point3d MinPoint { get; }
        public Geometry.Point3d MaxPoint { get; }

        public Extents3d(Geometry.Point3d min, Geometry.Point3d max) { MinPoint = min; MaxPoint = max; }

        internal static Extents3d Of(IEnumerable<Geometry.Point3d> points)
        {
            var list = points.ToList();
            return new Extents3d(new Geometry.Point3d(list.Min(p => p.X), list.Min(p => p.Y), list.Min(p => p.Z)),
                                 new Geometry.Point3d(list.Max(p => p.X), list.Max(p => p.Y), list.Max(p => p.Z)));
        }
    }

    public abstract class Entity : DBObject
    {
        private string layer = "0";

        /// <summary>Like the host, a layer must exist in the working drawing before an entity takes it.</summary>
        public string Layer
        {
            get { return layer; }
            set
            {
                var db = Database ?? Database.Working;
                if (db != null && !db.HasLayer(value)) throw new InvalidOperationException("eKeyNotFound: layer " + value);
                layer = value;
            }
        }

        public virtual Extents3d GeometricExtents => throw new InvalidOperationException("eInvalidExtents");
    }

    public sealed class BlockTableRecord : DBObject, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";

        private List<ObjectId> entities = new List<ObjectId>();

        public string Name { get; set; }

        public ObjectId AppendEntity(Entity entity) => AppendEntity(entity, 0);

        /// <summary>Appends the entity under the handle asked for, or the next free one for 0.</summary>
        internal ObjectId AppendEntity(Entity entity, long handle)
        {
            var id = Database.Add(entity, handle);
            entity.OwnerId = ObjectId;
            entities.Add(id);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator() => entities.Where(id => id.IsValid).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        protected override void CopyCollections() { entities = new List<ObjectId>(entities); }
    }

    public sealed class LayerTableRecord : DBObject
    {
        public string Name { get; set; }
        public Colors.Color Color { get; set; }
    }

    public sealed class LayerTable : DBObject, IEnumerable<ObjectId>
    {
        private Dictionary<string, ObjectId> layers = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        public bool Has(string name) => layers.ContainsKey(name) && layers[name].IsValid;
        public ObjectId this[string name] => Has(name) ? layers[name] : throw new InvalidOperationException("eKeyNotFound: " + name);

        public ObjectId Add(LayerTableRecord record)
        {
            if (string.IsNullOrEmpty(record.Name) || Has(record.Name)) throw new InvalidOperationException("eDuplicateRecordName: " + record.Name);
            var id = Database.Add(record);
            record.OwnerId = ObjectId;
            layers[record.Name] = id;
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator() => layers.Values.Where(id => id.IsValid).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        protected override void CopyCollections() { layers = new Dictionary<string, ObjectId>(layers, StringComparer.OrdinalIgnoreCase); }
    }

    public sealed class Database
    {
        internal readonly Dictionary<long, DBObject> Objects = new Dictionary<long, DBObject>();
        private long nextHandle = 1;

        /// <summary>The drawing that new entities check their layer against (the active document's).</summary>
        internal static Database Working;

        public ObjectId LayerTableId { get; }
        public ObjectId ModelSpaceId { get; }
        public ObjectId PaperSpaceId { get; }
        public ObjectId CurrentSpaceId { get; set; }
        public double Textsize { get; set; } = 2.5;
        public ObjectId Tablestyle { get; set; }
        public TransactionManager TransactionManager { get; }

        public Database()
        {
            TransactionManager = new TransactionManager(this);
            LayerTableId = Add(new LayerTable());
            ModelSpaceId = Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            PaperSpaceId = Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            CurrentSpaceId = ModelSpaceId;
            var layer0 = new LayerTableRecord { Name = "0", Color = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7) };
            ((LayerTable)LayerTableId.Resolve()).Add(layer0);
        }

        /// <summary>Gives the object a handle (the next free one, or the one asked for) and makes it part of the drawing.</summary>
        internal ObjectId Add(DBObject obj, long handle = 0)
        {
            if (handle == 0) handle = nextHandle;
            if (Objects.ContainsKey(handle)) throw new InvalidOperationException("eDuplicateHandle: " + handle.ToString("X"));
            nextHandle = Math.Max(nextHandle, handle + 1);
            var id = new ObjectId(this, handle);
            obj.ObjectId = id;
            Objects[handle] = obj;
            TransactionManager.TopTransactionOrNull?.Created(obj);
            return id;
        }

        internal void Remove(DBObject obj) => Objects.Remove(obj.Handle.Value);

        internal bool HasLayer(string name) => ((LayerTable)LayerTableId.Resolve()).Has(name);

        /// <summary>Finds an object by its handle, as the drawing file and the entity prompt name them.</summary>
        public ObjectId GetObjectId(Handle handle) => Objects.ContainsKey(handle.Value) ? new ObjectId(this, handle.Value) : ObjectId.Null;
    }

    public sealed class TransactionManager
    {
        private readonly Database db;
        private readonly List<Transaction> stack = new List<Transaction>();

        internal TransactionManager(Database database) { db = database; }

        public Transaction StartTransaction()
        {
            var tr = new Transaction(this, db);
            stack.Add(tr);
            return tr;
        }

        /// <summary>
        /// Unlike the host, which gives null from TopTransaction when no transaction is open, this
        /// stub throws eNoActiveTransactions, so any test of TopTransaction against null fails here
        /// with an exception.
        /// </summary>
        public Transaction TopTransaction => TopTransactionOrNull ?? throw new InvalidOperationException("eNoActiveTransactions");
        internal Transaction TopTransactionOrNull => stack.LastOrDefault();
        internal Transaction Outer(Transaction tr) { var i = stack.IndexOf(tr); return i > 0 ? stack[i - 1] : null; }
        internal void End(Transaction tr) => stack.Remove(tr);
    }

    /// <summary>Keeps a copy of each object opened for write and the list of objects added, to undo them on abort.</summary>
    public sealed class Transaction : IDisposable
    {
        private readonly TransactionManager manager;
        private readonly Database db;
        private readonly Dictionary<DBObject, DBObject> snapshots = new Dictionary<DBObject, DBObject>();
        private readonly List<DBObject> created = new List<DBObject>();
        private bool ended;

        internal Transaction(TransactionManager transactionManager, Database database) { manager = transactionManager; db = database; }

        /// <summary>
        /// An object opened ForRead or ForNotify is handed back with no guard against writes. A
        /// change made to it goes through, and an abort cannot undo it because no snapshot was
        /// taken. The host throws eNotOpenForWrite in that case.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            var obj = id.Resolve() ?? throw new InvalidOperationException("eNullObjectId");
            if (mode == OpenMode.ForWrite) Track(obj);
            return obj;
        }

        /// <summary>
        /// With true this does nothing, because Database.Add already registers every object added
        /// while a transaction is open. The host needs this call to put a new object under the
        /// transaction.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (!add) { db.Remove(obj); created.Remove(obj); }
        }

        internal void Track(DBObject obj)
        {
            if (!Holds(obj)) snapshots[obj] = obj.Snapshot();
        }

        /// <summary>Whether an abort already knows how to undo this object.</summary>
        private bool Holds(DBObject obj) => snapshots.ContainsKey(obj) || created.Contains(obj);

        internal void Created(DBObject obj) => created.Add(obj);

        public void Commit()
        {
            if (ended) return;
            // An inner transaction hands what it did to the outer one, which may still roll it back.
            var outer = manager.Outer(this);
            if (outer != null)
            {
                foreach (var s in snapshots) if (!outer.Holds(s.Key)) outer.snapshots[s.Key] = s.Value;
                outer.created.AddRange(created);
            }
            Finish();
        }

        public void Abort()
        {
            if (ended) return;
            foreach (var s in snapshots) s.Key.RestoreFrom(s.Value);
            foreach (var obj in created) db.Remove(obj);
            Finish();
        }

        private void Finish()
        {
            ended = true;
            manager.End(this);
        }

        public void Dispose() => Abort();
    }
}
