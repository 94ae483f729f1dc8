/*
 * Wraps ten dialog controls passed in a fixed order, sets their captions from the
 * UI_CCAlignment_Dialog resources, and fills the FieldRumAzi combo box with two items. IsAzimuth
 * then reports which of those items is chosen. The constructor assigns every field before it calls
 * Translate and then InitControls, because both methods read those fields.
 */
using System.Windows.Forms;
using Rendarex.SelneLor.Civil.Resources;

namespace Rendarex.SelneLor.Civil.Control
{
    public class CCAlignment_DialogControler
    {
        public Label TagStep1;
        public Label TagDecimal;
        public Label TagRumboAzi;
        public Label TagTabSize;
        public Button BtnSelAlignment;
        public Button BtnInsCC;
        public Button BtnClose;
        public NumericUpDown FieldCCSize;
        public NumericUpDown FieldDecimal;
        public ComboBox FieldRumAzi;
    
        /// <summary>
        /// ctrls must hold at least ten controls in this order: four labels, three buttons, two
        /// NumericUpDown fields and one ComboBox. A shorter array throws IndexOutOfRangeException.
        /// A control of the wrong type leaves its field null, so Translate or InitControls then
        /// throws NullReferenceException.
        /// </summary>
        public CCAlignment_DialogControler(params System.Windows.Forms.Control[] ctrls)
        {
            
                TagStep1 = ctrls[0] as Label;
                TagDecimal = ctrls[1] as Label;
                TagRumboAzi= ctrls[2] as Label;
                TagTabSize= ctrls[3] as Label;
                BtnSelAlignment = ctrls[4] as Button;
                BtnInsCC = ctrls[5] as Button;
                BtnClose = ctrls[6] as Button;
                FieldCCSize = ctrls[7] as NumericUpDown;
                FieldDecimal = ctrls[8] as NumericUpDown;
                FieldRumAzi = ctrls[9] as ComboBox;
           
                Translate();
                InitControls();
            
        }

        private void InitControls()
        {
            // Clearing first keeps the list at exactly two entries, with Item_Rumbo at index 0 and
            // Item_Azimut at index 1, which IsAzimuth relies on.
            FieldRumAzi.Items.Clear();
            FieldRumAzi.Items.Add(UI_CCAlignment_Dialog.Item_Rumbo);
            FieldRumAzi.Items.Add(UI_CCAlignment_Dialog.Item_Azimut);
        }
        private void Translate()
        {
            TagStep1.Text = UI_CCAlignment_Dialog.TagStep1;
            TagTabSize.Text = UI_CCAlignment_Dialog.TagTableTextSize;
            TagDecimal.Text = UI_CCAlignment_Dialog.TagDecimalPres;
            TagRumboAzi.Text = UI_CCAlignment_Dialog.TagRumboAzimut;
            BtnSelAlignment.Text = UI_CCAlignment_Dialog.BtnSelAlignment;
            BtnInsCC.Text = UI_CCAlignment_Dialog.BtnInsTable;
            BtnClose.Text = UI_CCAlignment_Dialog.BtnFinish;
        }

        public bool IsAzimuth
        {
            get
            {
                // SelectedIndex is -1 while nothing is picked, so no selection reports false, the
                // same as picking Item_Rumbo at index 0.
                return FieldRumAzi.SelectedIndex == 1;
            }
        }
    }
}
