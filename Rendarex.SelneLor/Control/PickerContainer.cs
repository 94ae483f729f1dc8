using System;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Rendarex.SelneLor.Control.Transactions;
using Rendarex.SelneLor.Resources;
using Rendarex.SelneLor.Runtime;
using Rendarex.Libraries;

namespace Rendarex.SelneLor.Control
{
    /// <summary>
    /// Wraps the active document's editor prompts; each method returns true only when the prompt
    /// status is OK, so false covers cancel, and also Enter when AllowNone is set.
    /// </summary>
    public class Picker
    {
        public string Message;
        public bool AllowNone;

        private Editor Ed => Application.DocumentManager.MdiActiveDocument.Editor;

        public Picker(string msg, bool allowNone = false)
        {
           // A leading newline keeps the prompt off the end of the previous command-line text.
           Message = "\n" + msg;
            AllowNone = allowNone;
        }
        /// <summary>
        /// Este metodo se utliza cuando la seleccion de un punto ocurre en el modelo
        /// </summary>
        /// <param name="pt">Punto seleccionado</param>
        /// <returns>Boolean value whether the selection was valid, 
        /// false if it was cancelled by user</returns>
        public bool Point(out Point3d pt, string msg="")
        {
            // A non-empty msg replaces Message for good, so later calls on the same Picker reuse
            // the last prompt given.
            if(msg!=string.Empty)
            {
                Message = "\n" + msg;
            }
            // When the method returns false, pt stays at the origin, so callers must check the
            // result before using it.
            pt = new Point3d();
            
            PromptPointOptions ppo = new PromptPointOptions(Message);
            ppo.AllowNone = AllowNone;
            // Ask the user to select a point
            PromptPointResult res = Ed.GetPoint(ppo);

            if(res.Status == PromptStatus.OK)
            {
                // Return the selected point
                pt= res.Value;
            }
            return res.Status == PromptStatus.OK;
        }
        public bool Point(Point3d basePt, out Point3d pt, string msg="")
        {
            if (msg != string.Empty)
            {
                Message = "\n" + msg;
            }
            pt = new Point3d();

            // GetCorner shows a rectangle rubber-band from basePt; with UseDashedLine it is drawn
            // dashed.
            PromptCornerOptions ppo = new PromptCornerOptions(Message, basePt);
            ppo.AllowNone = AllowNone;
            ppo.UseDashedLine = true;
            // Ask the user to select a point
            PromptPointResult res = Ed.GetCorner(ppo);

            if (res.Status == PromptStatus.OK)
            {
                // Return the selected point
                pt = res.Value;
            }
            return res.Status == PromptStatus.OK;
        }
        /// <summary>
        /// Selección de una entidad del tipo establecido
        /// </summary>
        /// <param name="allowEnts">Declaración como System.Type[]{typeof(Entity1),typeof(Entity2)...}</param>
        public bool Entity(Type[] allowEnts, out Entity ent, string msg="")
        {
            ent = null;
            if (msg != string.Empty)
            {
                Message = "\n" + msg;
            }

            PromptEntityOptions ppo = new PromptEntityOptions(Message);
            ppo.AllowNone = AllowNone;
            // Shown when the user picks an entity whose type is not in allowEnts.
            ppo.SetRejectMessage("\n" + Errors.SelNotAllowed);

            //Add allowwed classes
            foreach (var type in allowEnts)
            {
                // Passing true as the second argument also accepts classes derived from each
                // listed type.
                ppo.AddAllowedClass(type, true);
            }

            // Ask the user to select an entity
            PromptEntityResult entRes = Ed.GetEntity(ppo);

            if (entRes.Status == PromptStatus.OK)
            {
                // Return the selected entity
                TransactionWrapper<ObjectId, Entity> trans =
                    new TransactionWrapper<ObjectId, Entity>(DbTransactions.OpenEntity);
                ent = trans.Run(entRes.ObjectId);
            }

            return entRes.Status == PromptStatus.OK;
        }
        //Numero double opcional
        public bool DoubleNumber(out double num, string msg="", double defaultValue= 20d)
        {
            // num keeps defaultValue unless the prompt returns OK.
            num = defaultValue;
            if (msg != string.Empty)
            {
                Message = "\n" + msg;
            }
            PromptDoubleOptions ppo = new PromptDoubleOptions(Message);
            ppo.AllowNone = AllowNone;
            // Zero and negative input are rejected by the prompt, so on OK num is always greater
            // than zero.
            ppo.AllowZero = false;
            ppo.AllowNegative = false;
            ppo.DefaultValue = defaultValue;
            // Pressing Enter takes defaultValue, 20 unless given.
            ppo.UseDefaultValue = true;
            PromptDoubleResult resDouble = Ed.GetDouble(ppo);
            if (resDouble.Status == PromptStatus.OK)
            {
                num = resDouble.Value;
            }
            return resDouble.Status == PromptStatus.OK;
        }
        //Selección por palabra clave
        public bool KeyWords(out string optRes, string opt1, string opt2, string msg="")
        {
            // optRes keeps opt1 unless the prompt returns OK.
            optRes = opt1;
            if (msg != string.Empty)
            {
                Message = "\n" + msg;
            }
            // Keyword names must be valid AutoCAD keywords, and opt1 must differ from opt2.
            var ppo = new PromptKeywordOptions(Message);   // message is your prompt string

            ppo.Keywords.Add(opt1);                 // add option 1 here
            ppo.Keywords.Add(opt2);                 // add option 2 next
            ppo.AllowNone = AllowNone;
            PromptResult pr = Ed.GetKeywords(ppo);
            if (pr.Status == PromptStatus.OK)
            {
                optRes = pr.StringResult;
            }
            return pr.Status == PromptStatus.OK;
        }
        
    }
    //----------------Control del Texto--------------

    public static class StringUtility
    {
        #region StringValidationControl

        /// <summary>
        /// Esta extensión de la calse string me permite validar los caracteres que no son validos para un bloque
        /// </summary>
        /// <param name="str">string a evaluar</param>
        /// <param name="charsNotSupported">Caracteres que no son validos</param>
        public static bool IsValid(this string str,char[] charsNotSupported)
        {
            // Returns true for an empty string; str must not be null.
            bool res = true;
            foreach (var ch in str)
            {
                if(charsNotSupported.Contains(ch))
                {
                    res = false;
                    break;
                }

                
            }
            return res;
        }
        
        #endregion
        #region AnnotationNumber
        /// <summary>
        /// Formats a number for labels. Values whose integer part is under 100 get a three-digit
        /// padded integer; for example 5.5 with 2 decimals gives "005.50". Larger values keep the N
        /// format with group separators. NaN gives an empty string.
        /// </summary>
        public static string FormatNumber(this double num,int numOfDecimals)
        {
            // Fallback text that is returned if a later step throws.
            string outputNum = string.Format("{0:0.00}", num);
            if (double.IsNaN(num)) { return string.Empty; }
            try
            {
                // numOfDecimals number
                // return the number with a format {0:D for enteger value {1:D  for decimal value 
                string numFormat = "{0:N" + (numOfDecimals < 0 ? "2" : numOfDecimals.ToString()) + "}";
                string intFormat = "{0:D3}";
                string decFormat = "{1:D" + (numOfDecimals < 0 ? "2" : numOfDecimals.ToString()) + "}";
                outputNum = string.Format(numFormat, System.Math.Round(num, numOfDecimals));
                // The split is on the current culture's decimal separator.
                var culture = System.Globalization.NumberFormatInfo.CurrentInfo;
                string[] decSep = outputNum.Contains(culture.NumberDecimalSeparator)? outputNum.Split(new[] { culture.NumberDecimalSeparator }, StringSplitOptions.None) : new string[] { "0" };
                string integer = String.Empty, decimals = String.Empty;

                string sign = "";
                if (decSep.Length>1)
                {
                    integer = decSep[0];
                    decimals = decSep[1];
                }
                else
                {
                    integer = outputNum;
                    decimals = "0";
                }
                // Group separators are removed before parsing; for example "1,234" parses as 1234.
                int value = int.Parse(integer.Replace(culture.NumberGroupSeparator, ""));
                if (value < 100)
                {
                    // The "-" check catches values such as -0.5, whose integer part parses as 0.
                    if (value < 0 || integer.Contains("-"))
                    {
                        integer = integer.Replace("-", "");
                        sign = "-";
                    }
                    else
                    {
                        sign = String.Empty;
                    }
                    integer = new string(integer.Where(x => "0123456789".Contains(x)).ToArray());
                    // Leading zeros in the decimals are lost when they go through long.Parse and D
                    // padding; for example 1.05 with 2 decimals gives "001.5", because "05"
                    // becomes 5 and is padded to "5".
                    decimals = new string(decimals.Where(x => "0123456789".Contains(x)).ToArray());
                    // The current culture settings are used to format the separators 
                    sign += String.Format(intFormat + (numOfDecimals == 0 ? "" : culture.NumberDecimalSeparator + decFormat), long.Parse(integer) , long.Parse(decimals));
                }
                else
                {
                    sign = outputNum;
                }
                return sign;
            }
            catch (Exception e)
            {

                // Any parse or format failure is shown on the command line and falls back to the
                // two-decimal text.
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("Error en formato. " + num.ToString() +"\n" + e.Message);
                return outputNum;
            }
        } 
        #endregion
    }
}
