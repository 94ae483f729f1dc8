/*
 * A modal Windows Forms dialog drives the construction-table workflow. The user picks a closed
 * parcel polyline, then the occupied and sighted points, sets the table options and inserts the
 * table. Results build up in CurrentOptions, which every handler shares. The polyline pick and the
 * table insertion run inside editor-interaction wrappers, so the dialog gives way while the user
 * works in the drawing. Load must run before any handler, because Init creates the controller and
 * the options. Insertion draws only when CalculateDirection succeeds, and vertex tagging runs
 * after the table step.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Control.Transactions;
using Rendarex.SelneLor.Model;
using Rendarex.SelneLor.Model.CC;
using Rendarex.SelneLor.Model.Tables;
using Rendarex.SelneLor.Resources;
using Rendarex.SelneLor.Runtime;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rendarex.SelneLor.View
{
    /// <summary>
    /// Modal dialog that gathers a closed parcel polyline, an occupied point (EST) and a sighted
    /// point (PV). It then inserts the construction table and can tag the vertices.
    /// </summary>
    public class CC_Dialog : Form
    {
        /// <summary>
        /// Wraps the labels, buttons and fields passed in Init; the insert handler reads IsAzimuth,
        /// FieldDecimal, FieldEst, FieldCCSize, FieldLabelSize and EnableLabels through it.
        /// </summary>
        private CC_DialogControlor ctrl;
        /// <summary>
        /// Kept from the constructor and used only by the polyline pick, through SelectParcel.
        /// </summary>
        private SelectionOptions SelOpt;

        /// <summary>
        /// Public and shared: the pick handlers fill Pl, PtEst and PtPV, the insert handler fills
        /// the rest, and Table_CC and Drawer.Tag read it.
        /// </summary>
        public CC_Options CurrentOptions;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label tagRuOAz;
        private System.Windows.Forms.ComboBox listRumboAzi;
        private System.Windows.Forms.CheckBox enableLabeled;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label tagLabeledSize;
        private System.Windows.Forms.NumericUpDown fieldLabeledTextSize;
        private System.Windows.Forms.Label tagPreDecimal;
        private System.Windows.Forms.Label tagTxtSize;
        private System.Windows.Forms.Label tagEstPt;
        private System.Windows.Forms.Label tagStep3;
        private System.Windows.Forms.Label tagStep2;
        private System.Windows.Forms.Label tagStep1;
        private System.Windows.Forms.Button btn_InsertarCuadro;
        private System.Windows.Forms.NumericUpDown fieldTextSize;
        private System.Windows.Forms.NumericUpDown fieldDecimalPoint;
        private System.Windows.Forms.NumericUpDown fieldEst;
        private System.Windows.Forms.Button btn_selPV;
        private System.Windows.Forms.Button btn_selEstPt;
        private System.Windows.Forms.Button btn_selPolyline;
        private System.Windows.Forms.GroupBox GrpCC;
        private System.Windows.Forms.GroupBox GrpLabel;

        public CC_Dialog(SelectionOptions selOpt)
        {
            InitializeComponent();
            // Stored after InitializeComponent; nothing reads it until the polyline button is
            // clicked.
            SelOpt = selOpt;
        }

        /// <summary>
        /// Called from Load, so ctrl and CurrentOptions exist only once the form has been shown.
        /// </summary>
        private void Init()
        {
            // Replaces the designer's placeholder title "CC_Dialog" with the resource string.
            Text = UI_CC_Dialog.Title_CC;

            //Changing Lables
            ctrl = new CC_DialogControlor(
                tagStep1, tagStep2, tagStep3,
                tagEstPt, tagTxtSize, tagPreDecimal, tagRuOAz, tagLabeledSize,
                btn_selPolyline, btn_selEstPt, btn_selPV, btn_InsertarCuadro, btn_Close,
                fieldEst, fieldTextSize, fieldDecimalPoint, listRumboAzi, fieldLabeledTextSize, enableLabeled);

            // Starts with no picked geometry, so every pick has to happen after the form loads.
            CurrentOptions = new CC_Options();
        }

        //EVENTS

        private void CC_Dialog_Load(object sender, EventArgs e)
        {
            Init();
        }

        private void btn_selPolyline_Click(object sender, EventArgs e)
        {
            // Runs through the wrapper so the modal dialog gives way while the user picks in the
            // editor.
            var tr = new EditorUserInteractionWrapper<object, Polyline>(this,(data) =>
            {
                if (SelOpt.SelectParcel(out object obj))
                {
                    var pl = obj as Polyline;
                    // ClosePoly runs before the Closed check. Only a closed polyline is returned;
                    // otherwise the user sees a message and gets null.
                    Validator.ClosePoly(pl);
                    if (pl.Closed)
                        return pl;
                    else MessageBox.Show(Errors.PlIsOpen);
                }
                return null;
            });

            // A cancelled pick or an open polyline stores null here, replacing any polyline picked
            // earlier.
            CurrentOptions.Pl = tr.Run();
        }

        private void btn_selEstPt_Click(object sender, EventArgs e)
        {
            // Each click overwrites PtEst with whatever SelectEST returns, and the current options
            // go along with the dialog.
            CurrentOptions.PtEst = CC_Actions.SelectEST(this, CurrentOptions);
        }

        private void btn_selPV_Click(object sender, EventArgs e)
        {
            // Each click overwrites PtPV with whatever SelectPV returns.
            CurrentOptions.PtPV = CC_Actions.SelectPV(this, CurrentOptions);
        }

        private void btn_InsertarCuadro_Click(object sender, EventArgs e)
        {
            // The control values are copied into the options at insert time, so edits made after
            // picking the points still apply.
            CurrentOptions.IsAzimuth = ctrl.IsAzimuth;
            // The designer bounds the decimal field to 1 through 8 (default 2) and the station
            // field to 1 through 10000, so both ints land in those ranges.
            CurrentOptions.NumOfDecimals = (int)ctrl.FieldDecimal.Value;
            CurrentOptions.EnableVertexTagging = ctrl.EnableLabels.Checked;
            CurrentOptions.VertexStartIndex = (int)ctrl.FieldEst.Value;
            // The decimal is truncated to int. The designer sets steps of 10 with a default of 50.
            CurrentOptions.TextSize = (int)ctrl.FieldCCSize.Value;

            // Nothing is drawn or tagged unless CalculateDirection returns true.
            if (CurrentOptions.CalculateDirection())
            {
                //Creacion del cuadro de construccion
                var tr = new EditorUserInteractionVoidWrapper<CC_Options>(this, (data) =>
                    {
                        // Reads the CurrentOptions instance passed to Run below, not the field
                        // directly.
                        var opt = data[0];
                        var pInsert = new Picker(Notices.SelPt_InsCC);
                        if (pInsert.Point(out Point3d ptInsCC))
                        {
                            //esquina inferior izquierda
                            var cuadroConst = new Table_CC(opt);
                            // Table_CC takes all of its content from the options copied in above,
                            // so the picks and field values must already be set.
                            cuadroConst.Draw(ptInsCC);
                        }
                        // Regen runs even when the insertion-point prompt is cancelled.
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.Regen();
                    });

                // The void wrapper reports exceptions from the action and returns. Vertex tagging
                // below therefore still runs if the table was not drawn.
                tr.Run(CurrentOptions);

                //Etiquetado
                if (CurrentOptions.EnableVertexTagging)
                {
                    // The label size is read straight from its field and is not stored in
                    // CurrentOptions.
                    Drawer.Tag(CurrentOptions.Pl,
                        CurrentOptions.PtEstIndex,
                        CurrentOptions.NextDirection,
                        CurrentOptions.VertexStartIndex,
                        (double)ctrl.FieldLabelSize.Value
                        );
                }
            }
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Close on a modal form only hides it. Dispose releases it, so this instance cannot be
            // shown again.
            Close();
            this.Dispose();
        }

        /// <summary>
        /// components is disposed only on an explicit dispose; the base class then releases the
        /// controls and the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both text-size fields run from 0 to 10000 in steps of 10 and start at
        /// 50. The azimuth list starts as "Rumbo", vertex tagging starts checked, and btn_Close
        /// also carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.tagRuOAz = new System.Windows.Forms.Label();
            this.listRumboAzi = new System.Windows.Forms.ComboBox();
            this.enableLabeled = new System.Windows.Forms.CheckBox();
            this.btn_Close = new System.Windows.Forms.Button();
            this.tagLabeledSize = new System.Windows.Forms.Label();
            this.fieldLabeledTextSize = new System.Windows.Forms.NumericUpDown();
            this.tagPreDecimal = new System.Windows.Forms.Label();
            this.tagTxtSize = new System.Windows.Forms.Label();
            this.tagEstPt = new System.Windows.Forms.Label();
            this.tagStep3 = new System.Windows.Forms.Label();
            this.tagStep2 = new System.Windows.Forms.Label();
            this.tagStep1 = new System.Windows.Forms.Label();
            this.btn_InsertarCuadro = new System.Windows.Forms.Button();
            this.fieldTextSize = new System.Windows.Forms.NumericUpDown();
            this.fieldDecimalPoint = new System.Windows.Forms.NumericUpDown();
            this.fieldEst = new System.Windows.Forms.NumericUpDown();
            this.btn_selPV = new System.Windows.Forms.Button();
            this.btn_selEstPt = new System.Windows.Forms.Button();
            this.btn_selPolyline = new System.Windows.Forms.Button();
            this.GrpCC = new System.Windows.Forms.GroupBox();
            this.GrpLabel = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.fieldLabeledTextSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldTextSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldDecimalPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldEst)).BeginInit();
            this.GrpCC.SuspendLayout();
            this.GrpLabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tagRuOAz
            // 
            this.tagRuOAz.AutoSize = true;
            this.tagRuOAz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tagRuOAz.ForeColor = System.Drawing.Color.Blue;
            this.tagRuOAz.Location = new System.Drawing.Point(6, 114);
            this.tagRuOAz.Name = "tagRuOAz";
            this.tagRuOAz.Size = new System.Drawing.Size(152, 13);
            this.tagRuOAz.TabIndex = 77;
            this.tagRuOAz.Text = "Mostrar Rumbo o Azimut :";
            // 
            // listRumboAzi
            // 
            this.listRumboAzi.FormattingEnabled = true;
            this.listRumboAzi.Items.AddRange(new object[] {
            "Rumbo",
            "Azimut"});
            this.listRumboAzi.Location = new System.Drawing.Point(201, 111);
            this.listRumboAzi.Name = "listRumboAzi";
            this.listRumboAzi.Size = new System.Drawing.Size(131, 21);
            this.listRumboAzi.TabIndex = 76;
            this.listRumboAzi.Text = "Rumbo";
            // 
            // enableLabeled
            // 
            this.enableLabeled.AutoSize = true;
            this.enableLabeled.Checked = true;
            this.enableLabeled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableLabeled.Location = new System.Drawing.Point(13, 31);
            this.enableLabeled.Name = "enableLabeled";
            this.enableLabeled.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.enableLabeled.Size = new System.Drawing.Size(109, 17);
            this.enableLabeled.TabIndex = 75;
            this.enableLabeled.Text = "Etiquetar Vertices";
            this.enableLabeled.UseVisualStyleBackColor = true;
            // 
            // btn_Close
            // 
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Location = new System.Drawing.Point(283, 395);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(95, 33);
            this.btn_Close.TabIndex = 74;
            this.btn_Close.Text = "Terminado";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // tagLabeledSize
            // 
            this.tagLabeledSize.AutoSize = true;
            this.tagLabeledSize.Location = new System.Drawing.Point(13, 51);
            this.tagLabeledSize.Name = "tagLabeledSize";
            this.tagLabeledSize.Size = new System.Drawing.Size(158, 13);
            this.tagLabeledSize.TabIndex = 73;
            this.tagLabeledSize.Text = "Tamaño del Texto en Etiquetas:";
            // 
            // fieldLabeledTextSize
            // 
            this.fieldLabeledTextSize.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.fieldLabeledTextSize.Location = new System.Drawing.Point(201, 44);
            this.fieldLabeledTextSize.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.fieldLabeledTextSize.Name = "fieldLabeledTextSize";
            this.fieldLabeledTextSize.Size = new System.Drawing.Size(131, 20);
            this.fieldLabeledTextSize.TabIndex = 72;
            this.fieldLabeledTextSize.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // tagPreDecimal
            // 
            this.tagPreDecimal.AutoSize = true;
            this.tagPreDecimal.Location = new System.Drawing.Point(6, 84);
            this.tagPreDecimal.Name = "tagPreDecimal";
            this.tagPreDecimal.Size = new System.Drawing.Size(97, 13);
            this.tagPreDecimal.TabIndex = 71;
            this.tagPreDecimal.Text = "Precision Decimal :";
            // 
            // tagTxtSize
            // 
            this.tagTxtSize.AutoSize = true;
            this.tagTxtSize.Location = new System.Drawing.Point(6, 57);
            this.tagTxtSize.Name = "tagTxtSize";
            this.tagTxtSize.Size = new System.Drawing.Size(162, 13);
            this.tagTxtSize.TabIndex = 70;
            this.tagTxtSize.Text = "Tamaño del Texto en el Cuadro :";
            // 
            // tagEstPt
            // 
            this.tagEstPt.AutoSize = true;
            this.tagEstPt.Location = new System.Drawing.Point(6, 28);
            this.tagEstPt.Name = "tagEstPt";
            this.tagEstPt.Size = new System.Drawing.Size(139, 13);
            this.tagEstPt.TabIndex = 69;
            this.tagEstPt.Text = "Numero de Estacion Inicial :";
            // 
            // tagStep3
            // 
            this.tagStep3.AutoSize = true;
            this.tagStep3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Bold);
            this.tagStep3.Location = new System.Drawing.Point(24, 120);
            this.tagStep3.Name = "tagStep3";
            this.tagStep3.Size = new System.Drawing.Size(63, 15);
            this.tagStep3.TabIndex = 67;
            this.tagStep3.Text = "Paso 3 : ";
            // 
            // tagStep2
            // 
            this.tagStep2.AutoSize = true;
            this.tagStep2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Bold);
            this.tagStep2.Location = new System.Drawing.Point(24, 71);
            this.tagStep2.Name = "tagStep2";
            this.tagStep2.Size = new System.Drawing.Size(63, 15);
            this.tagStep2.TabIndex = 66;
            this.tagStep2.Text = "Paso 2 : ";
            // 
            // tagStep1
            // 
            this.tagStep1.AutoSize = true;
            this.tagStep1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Bold);
            this.tagStep1.Location = new System.Drawing.Point(24, 25);
            this.tagStep1.Name = "tagStep1";
            this.tagStep1.Size = new System.Drawing.Size(63, 15);
            this.tagStep1.TabIndex = 65;
            this.tagStep1.Text = "Paso 1 : ";
            // 
            // btn_InsertarCuadro
            // 
            this.btn_InsertarCuadro.Location = new System.Drawing.Point(175, 395);
            this.btn_InsertarCuadro.Name = "btn_InsertarCuadro";
            this.btn_InsertarCuadro.Size = new System.Drawing.Size(98, 33);
            this.btn_InsertarCuadro.TabIndex = 64;
            this.btn_InsertarCuadro.Text = "Insertar Cuadro ";
            this.btn_InsertarCuadro.UseVisualStyleBackColor = true;
            this.btn_InsertarCuadro.Click += new System.EventHandler(this.btn_InsertarCuadro_Click);
            // 
            // fieldTextSize
            // 
            this.fieldTextSize.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.fieldTextSize.Location = new System.Drawing.Point(201, 55);
            this.fieldTextSize.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.fieldTextSize.Name = "fieldTextSize";
            this.fieldTextSize.Size = new System.Drawing.Size(131, 20);
            this.fieldTextSize.TabIndex = 63;
            this.fieldTextSize.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // fieldDecimalPoint
            // 
            this.fieldDecimalPoint.Location = new System.Drawing.Point(201, 82);
            this.fieldDecimalPoint.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.fieldDecimalPoint.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.fieldDecimalPoint.Name = "fieldDecimalPoint";
            this.fieldDecimalPoint.Size = new System.Drawing.Size(131, 20);
            this.fieldDecimalPoint.TabIndex = 62;
            this.fieldDecimalPoint.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // fieldEst
            // 
            this.fieldEst.Location = new System.Drawing.Point(201, 26);
            this.fieldEst.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.fieldEst.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.fieldEst.Name = "fieldEst";
            this.fieldEst.Size = new System.Drawing.Size(131, 20);
            this.fieldEst.TabIndex = 61;
            this.fieldEst.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btn_selPV
            // 
            this.btn_selPV.Location = new System.Drawing.Point(129, 112);
            this.btn_selPV.Name = "btn_selPV";
            this.btn_selPV.Size = new System.Drawing.Size(220, 32);
            this.btn_selPV.TabIndex = 59;
            this.btn_selPV.Text = "Seleccionar Punto Visado (PV)";
            this.btn_selPV.UseVisualStyleBackColor = true;
            this.btn_selPV.Click += new System.EventHandler(this.btn_selPV_Click);
            // 
            // btn_selEstPt
            // 
            this.btn_selEstPt.Location = new System.Drawing.Point(129, 63);
            this.btn_selEstPt.Name = "btn_selEstPt";
            this.btn_selEstPt.Size = new System.Drawing.Size(220, 32);
            this.btn_selEstPt.TabIndex = 58;
            this.btn_selEstPt.Text = "Seleccionar Punto Ocupado (EST)";
            this.btn_selEstPt.UseVisualStyleBackColor = true;
            this.btn_selEstPt.Click += new System.EventHandler(this.btn_selEstPt_Click);
            // 
            // btn_selPolyline
            // 
            this.btn_selPolyline.Location = new System.Drawing.Point(129, 17);
            this.btn_selPolyline.Name = "btn_selPolyline";
            this.btn_selPolyline.Size = new System.Drawing.Size(220, 32);
            this.btn_selPolyline.TabIndex = 57;
            this.btn_selPolyline.Text = "Seleccionar Polilinea Cerrada";
            this.btn_selPolyline.UseVisualStyleBackColor = true;
            this.btn_selPolyline.Click += new System.EventHandler(this.btn_selPolyline_Click);
            // 
            // GrpCC
            // 
            this.GrpCC.Controls.Add(this.tagEstPt);
            this.GrpCC.Controls.Add(this.tagRuOAz);
            this.GrpCC.Controls.Add(this.fieldEst);
            this.GrpCC.Controls.Add(this.listRumboAzi);
            this.GrpCC.Controls.Add(this.fieldDecimalPoint);
            this.GrpCC.Controls.Add(this.fieldTextSize);
            this.GrpCC.Controls.Add(this.tagTxtSize);
            this.GrpCC.Controls.Add(this.tagPreDecimal);
            this.GrpCC.Location = new System.Drawing.Point(27, 160);
            this.GrpCC.Name = "GrpCC";
            this.GrpCC.Size = new System.Drawing.Size(351, 147);
            this.GrpCC.TabIndex = 78;
            this.GrpCC.TabStop = false;
            this.GrpCC.Text = "Cuadro de construcción";
            // 
            // GrpLabel
            // 
            this.GrpLabel.Controls.Add(this.enableLabeled);
            this.GrpLabel.Controls.Add(this.fieldLabeledTextSize);
            this.GrpLabel.Controls.Add(this.tagLabeledSize);
            this.GrpLabel.Location = new System.Drawing.Point(27, 313);
            this.GrpLabel.Name = "GrpLabel";
            this.GrpLabel.Size = new System.Drawing.Size(351, 76);
            this.GrpLabel.TabIndex = 79;
            this.GrpLabel.TabStop = false;
            this.GrpLabel.Text = "Etiquetado";
            // 
            // CC_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 439);
            this.Controls.Add(this.GrpLabel);
            this.Controls.Add(this.GrpCC);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.tagStep3);
            this.Controls.Add(this.tagStep2);
            this.Controls.Add(this.tagStep1);
            this.Controls.Add(this.btn_InsertarCuadro);
            this.Controls.Add(this.btn_selPV);
            this.Controls.Add(this.btn_selEstPt);
            this.Controls.Add(this.btn_selPolyline);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CC_Dialog";
            this.Text = "CC_Dialog";
            this.Load += new System.EventHandler(this.CC_Dialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fieldLabeledTextSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldTextSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldDecimalPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldEst)).EndInit();
            this.GrpCC.ResumeLayout(false);
            this.GrpCC.PerformLayout();
            this.GrpLabel.ResumeLayout(false);
            this.GrpLabel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
