/*
 * Provides the modal form for building an alignment construction table. On Load it hands its
 * controls to a controller and starts a new, empty options object. The select button stores the
 * picked alignment in those options. The insert button copies the decimals, bearing mode and text
 * size from the controller into the options, asks for an insertion point and draws the table. An
 * alignment must be picked before inserting, because Axi stays null until then.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using Rendarex.SelneLor.Civil.Control;
using Rendarex.SelneLor.Civil.Model;
using Rendarex.SelneLor.Civil.Model.Tables;
using Rendarex.SelneLor.Civil.Resources;
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Runtime;

namespace Rendarex.SelneLor.Civil.View
{
    public partial class CC_Aligment_Dialog : Form
    {
        public CC_Aligment_Options CurrentOptions;
        private CCAlignment_DialogControler ctrl;

        public CC_Aligment_Dialog()
        {
            InitializeComponent();
        }

        private void Init()
        {
            Text = UI_CCAlignment_Dialog.Title_CC;
            ctrl = new CCAlignment_DialogControler(new System.Windows.Forms.Control[]
            {
                tagStep1, tagPreDecimal, tagRuOAz, tagTxtSize, btn_selPolyline, btn_InsertarCuadro, btn_Close,
                fieldTextSize, fieldDecimalPoint, listRumboAzi
            });
            // Each time the form loads it starts with new options, so a reopened dialog has no
            // alignment selected.
            CurrentOptions = new CC_Aligment_Options();
        }

        private void CC_Aligment_Dialog_Load(object sender, EventArgs e)
        {
            Init();
        }

        private void btn_selAligment_Click(object sender, EventArgs e)
        {
            // The picker accepts only Alignment entities. The lambda returns null when nothing is
            // picked, and whatever Run returns replaces Axi, so a failed pick clears any earlier
            // selection.
            var selection = new EditorUserInteractionWrapper<object, Alignment>(this, data =>
            {
                Autodesk.AutoCAD.DatabaseServices.Entity ent;
                if (new Picker(Notices.SelAligment, false).Entity(new[] { typeof(Alignment) }, out ent, ""))
                    return ent as Alignment;
                return null;
            });
            CurrentOptions.Axi = selection.Run(Array.Empty<object>());
        }

        private void btn_InsertarCuadro_Click(object sender, EventArgs e)
        {
            // The settings are read when the button is clicked, so changes made after picking the
            // alignment still apply.
            CurrentOptions.IsAzimuth = ctrl.IsAzimuth;
            CurrentOptions.NumOfDecimals = (int)ctrl.FieldDecimal.Value;
            CurrentOptions.TextSize = (int)ctrl.FieldCCSize.Value;
            new EditorUserInteractionVoidWrapper<CC_Aligment_Options>(this, data =>
            {
                var options = data[0];
                Point3d insPoint;
                // If the point pick fails, no table is drawn, but the regen below still runs.
                if (new Picker(Notices.SelPt_InsCC, false).Point(out insPoint, ""))
                    new Table_CC_Aligment(options).Draw(insPoint);
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.Regen();
            }).Run(new[] { CurrentOptions });
        }
    }
}
