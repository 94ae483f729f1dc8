namespace Rendarex.SelneLor.Civil.View
{
    partial class CC_Aligment_Dialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.GrpCC = new System.Windows.Forms.GroupBox();
            this.fieldTextSize = new System.Windows.Forms.NumericUpDown();
            this.tagTxtSize = new System.Windows.Forms.Label();
            this.tagRuOAz = new System.Windows.Forms.Label();
            this.listRumboAzi = new System.Windows.Forms.ComboBox();
            this.fieldDecimalPoint = new System.Windows.Forms.NumericUpDown();
            this.tagPreDecimal = new System.Windows.Forms.Label();
            this.btn_Close = new System.Windows.Forms.Button();
            this.tagStep1 = new System.Windows.Forms.Label();
            this.btn_InsertarCuadro = new System.Windows.Forms.Button();
            this.btn_selPolyline = new System.Windows.Forms.Button();
            this.GrpCC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldTextSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldDecimalPoint)).BeginInit();
            this.SuspendLayout();
            // 
            // GrpCC
            // 
            this.GrpCC.Controls.Add(this.fieldTextSize);
            this.GrpCC.Controls.Add(this.tagTxtSize);
            this.GrpCC.Controls.Add(this.tagRuOAz);
            this.GrpCC.Controls.Add(this.listRumboAzi);
            this.GrpCC.Controls.Add(this.fieldDecimalPoint);
            this.GrpCC.Controls.Add(this.tagPreDecimal);
            this.GrpCC.Location = new System.Drawing.Point(15, 49);
            this.GrpCC.Name = "GrpCC";
            this.GrpCC.Size = new System.Drawing.Size(351, 114);
            this.GrpCC.TabIndex = 88;
            this.GrpCC.TabStop = false;
            this.GrpCC.Text = "Cuadro de construcción";
            // 
            // fieldTextSize
            // 
            this.fieldTextSize.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.fieldTextSize.Location = new System.Drawing.Point(201, 53);
            this.fieldTextSize.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.fieldTextSize.Name = "fieldTextSize";
            this.fieldTextSize.Size = new System.Drawing.Size(131, 20);
            this.fieldTextSize.TabIndex = 78;
            this.fieldTextSize.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // tagTxtSize
            // 
            this.tagTxtSize.AutoSize = true;
            this.tagTxtSize.Location = new System.Drawing.Point(6, 55);
            this.tagTxtSize.Name = "tagTxtSize";
            this.tagTxtSize.Size = new System.Drawing.Size(162, 13);
            this.tagTxtSize.TabIndex = 79;
            this.tagTxtSize.Text = "Tamaño del Texto en el Cuadro :";
            // 
            // tagRuOAz
            // 
            this.tagRuOAz.AutoSize = true;
            this.tagRuOAz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tagRuOAz.ForeColor = System.Drawing.Color.Blue;
            this.tagRuOAz.Location = new System.Drawing.Point(6, 85);
            this.tagRuOAz.Name = "tagRuOAz";
            this.tagRuOAz.Size = new System.Drawing.Size(152, 13);
            this.tagRuOAz.TabIndex = 77;
            this.tagRuOAz.Text = "Mostrar Rumbo o Azimut :";
            // 
            // listRumboAzi
            // 
            this.listRumboAzi.FormattingEnabled = true;
            this.listRumboAzi.Items.AddRange(new object[] { "Rumbo", "Azimut" });
            this.listRumboAzi.Location = new System.Drawing.Point(201, 83);
            this.listRumboAzi.Name = "listRumboAzi";
            this.listRumboAzi.Size = new System.Drawing.Size(131, 21);
            this.listRumboAzi.TabIndex = 76;
            this.listRumboAzi.Text = "Rumbo";
            // 
            // fieldDecimalPoint
            // 
            this.fieldDecimalPoint.Location = new System.Drawing.Point(201, 23);
            this.fieldDecimalPoint.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            this.fieldDecimalPoint.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.fieldDecimalPoint.Name = "fieldDecimalPoint";
            this.fieldDecimalPoint.Size = new System.Drawing.Size(131, 20);
            this.fieldDecimalPoint.TabIndex = 62;
            this.fieldDecimalPoint.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // tagPreDecimal
            // 
            this.tagPreDecimal.AutoSize = true;
            this.tagPreDecimal.Location = new System.Drawing.Point(6, 25);
            this.tagPreDecimal.Name = "tagPreDecimal";
            this.tagPreDecimal.Size = new System.Drawing.Size(97, 13);
            this.tagPreDecimal.TabIndex = 71;
            this.tagPreDecimal.Text = "Precision Decimal :";
            // 
            // btn_Close
            // 
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Location = new System.Drawing.Point(271, 169);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(95, 33);
            this.btn_Close.TabIndex = 87;
            this.btn_Close.Text = "Terminado";
            this.btn_Close.UseVisualStyleBackColor = true;
            // 
            // tagStep1
            // 
            this.tagStep1.AutoSize = true;
            this.tagStep1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Bold);
            this.tagStep1.Location = new System.Drawing.Point(15, 19);
            this.tagStep1.Name = "tagStep1";
            this.tagStep1.Size = new System.Drawing.Size(63, 15);
            this.tagStep1.TabIndex = 84;
            this.tagStep1.Text = "Paso 1 : ";
            // 
            // btn_InsertarCuadro
            // 
            this.btn_InsertarCuadro.Location = new System.Drawing.Point(163, 169);
            this.btn_InsertarCuadro.Name = "btn_InsertarCuadro";
            this.btn_InsertarCuadro.Size = new System.Drawing.Size(98, 33);
            this.btn_InsertarCuadro.TabIndex = 83;
            this.btn_InsertarCuadro.Text = "Insertar Cuadro ";
            this.btn_InsertarCuadro.UseVisualStyleBackColor = true;
            this.btn_InsertarCuadro.Click += new System.EventHandler(this.btn_InsertarCuadro_Click);
            // 
            // btn_selPolyline
            // 
            this.btn_selPolyline.Location = new System.Drawing.Point(146, 11);
            this.btn_selPolyline.Name = "btn_selPolyline";
            this.btn_selPolyline.Size = new System.Drawing.Size(220, 32);
            this.btn_selPolyline.TabIndex = 80;
            this.btn_selPolyline.Text = "Seleccionar Alineamiento";
            this.btn_selPolyline.UseVisualStyleBackColor = true;
            this.btn_selPolyline.Click += new System.EventHandler(this.btn_selAligment_Click);
            // 
            // CC_Aligment_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 211);
            this.Controls.Add(this.GrpCC);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.tagStep1);
            this.Controls.Add(this.btn_InsertarCuadro);
            this.Controls.Add(this.btn_selPolyline);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(400, 250);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "CC_Aligment_Dialog";
            this.Text = "CC_Aligment_Dialog";
            this.Load += new System.EventHandler(this.CC_Aligment_Dialog_Load);
            this.GrpCC.ResumeLayout(false);
            this.GrpCC.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldTextSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldDecimalPoint)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox GrpCC;
        private System.Windows.Forms.Label tagRuOAz;
        private System.Windows.Forms.ComboBox listRumboAzi;
        private System.Windows.Forms.NumericUpDown fieldDecimalPoint;
        private System.Windows.Forms.Label tagPreDecimal;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label tagStep1;
        private System.Windows.Forms.Button btn_InsertarCuadro;
        private System.Windows.Forms.Button btn_selPolyline;
        private System.Windows.Forms.NumericUpDown fieldTextSize;
        private System.Windows.Forms.Label tagTxtSize;
    }
}
