using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaVan
{
  partial class SelsaVan
  {
    private IContainer components = null;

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
      ComponentResourceManager resources = new ComponentResourceManager(typeof(SelsaVan));
      this.lblMandantAnleitung = new Label();
      this.lblAuswahl = new Label();
      this.lblHeader = new Label();
      this.label1 = new Label();
      this.pnlDesigner = new Panel();
      this.label3 = new Label();
      this.lblSchlusstext = new Label();
      this.label2 = new Label();
      this.panelTop = new Panel();
      this.panelAuswahl = new Panel();
      this.groupBox1 = new GroupBox();
      this.radKB14 = new RadioButton();
      this.radKB4 = new RadioButton();
      this.radKB09 = new RadioButton();
      this.radKB13 = new RadioButton();
      this.radKB12 = new RadioButton();
      this.radKB08 = new RadioButton();
      this.radKB10 = new RadioButton();
      this.radKB11 = new RadioButton();
      this.label4 = new Label();
      this.panelCheck = new Panel();
      this.lblProgressGlobal = new Label();
      this.lblProgressbar = new Label();
      this.progressBarOverall = new ProgressBar();
      this.progressBarDetails = new ProgressBar();
      this.btnMigrate = new Button();
      this.btnAbbrechen = new Button();
      this.txtSelected = new TextBox();
      this.label5 = new Label();
      this.panelMandanten = new Panel();
      this.btnMandantTo = new Button();
      this.txtMandantSelectedTo = new TextBox();
      this.btnOpen = new Button();
      this.txtAndere = new TextBox();
      this.btnMigrateOld = new Button();
      this.pnlDesigner.SuspendLayout();
      this.panelTop.SuspendLayout();
      this.panelAuswahl.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.panelCheck.SuspendLayout();
      this.panelMandanten.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblMandantAnleitung
      // 
      this.lblMandantAnleitung.AutoSize = true;
      this.lblMandantAnleitung.BackColor = Color.Transparent;
      this.lblMandantAnleitung.ForeColor = Color.FromArgb(240, 240, 240);
      this.lblMandantAnleitung.Location = new Point(12, 12);
      this.lblMandantAnleitung.Name = "lblMandantAnleitung";
      this.lblMandantAnleitung.Size = new Size(341, 13);
      this.lblMandantAnleitung.TabIndex = 44;
      this.lblMandantAnleitung.Text = "Bitte wählen Sie jeweils den Programm Ordner aus, z.B. \"WelleNex 2012\"";
      // 
      // lblAuswahl
      // 
      this.lblAuswahl.AutoSize = true;
      this.lblAuswahl.BackColor = Color.Transparent;
      this.lblAuswahl.ForeColor = Color.FromArgb(240, 240, 240);
      this.lblAuswahl.Location = new Point(119, 68);
      this.lblAuswahl.Name = "lblAuswahl";
      this.lblAuswahl.Size = new Size(137, 26);
      this.lblAuswahl.TabIndex = 32;
      this.lblAuswahl.Text = "Von welcher Version wollen\r\nSie die Daten übernehmen";
      // 
      // lblHeader
      // 
      this.lblHeader.AutoSize = true;
      this.lblHeader.BackColor = Color.Transparent;
      this.lblHeader.Font = new Font("Microsoft Sans Serif", 20.25F);
      this.lblHeader.ForeColor = Color.FromArgb(240, 240, 240);
      this.lblHeader.Location = new Point(110, 22);
      this.lblHeader.Name = "lblHeader";
      this.lblHeader.Size = new Size(150, 31);
      this.lblHeader.TabIndex = 48;
      this.lblHeader.Text = "Überprüfen";
      this.lblHeader.Visible = false;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BackColor = Color.Transparent;
      this.label1.Font = new Font("Microsoft Sans Serif", 20.25F);
      this.label1.ForeColor = Color.FromArgb(240, 240, 240);
      this.label1.Location = new Point(116, 22);
      this.label1.Name = "label1";
      this.label1.Size = new Size(117, 31);
      this.label1.TabIndex = 49;
      this.label1.Text = "Auswahl";
      // 
      // pnlDesigner
      // 
      this.pnlDesigner.Controls.Add(this.label3);
      this.pnlDesigner.Controls.Add(this.lblSchlusstext);
      this.pnlDesigner.Location = new Point(520, 49);
      this.pnlDesigner.Name = "pnlDesigner";
      this.pnlDesigner.Size = new Size(402, 138);
      this.pnlDesigner.TabIndex = 44;
      this.pnlDesigner.Visible = false;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.BackColor = Color.Transparent;
      this.label3.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.label3.ForeColor = Color.FromArgb(240, 240, 240);
      this.label3.Location = new Point(25, 16);
      this.label3.Name = "label3";
      this.label3.Size = new Size(238, 31);
      this.label3.TabIndex = 32;
      this.label3.Text = "Wichtiger Hinweis:";
      // 
      // lblSchlusstext
      // 
      this.lblSchlusstext.AutoSize = true;
      this.lblSchlusstext.BackColor = Color.Transparent;
      this.lblSchlusstext.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.lblSchlusstext.ForeColor = Color.FromArgb(240, 240, 240);
      this.lblSchlusstext.Location = new Point(28, 50);
      this.lblSchlusstext.Name = "lblSchlusstext";
      this.lblSchlusstext.Size = new Size(336, 144);
      this.lblSchlusstext.TabIndex = 31;
      this.lblSchlusstext.Text = resources.GetString("lblSchlusstext.Text");
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.BackColor = Color.Transparent;
      this.label2.Font = new Font("Microsoft Sans Serif", 20.25F);
      this.label2.ForeColor = Color.FromArgb(240, 240, 240);
      this.label2.Location = new Point(12, 20);
      this.label2.Name = "label2";
      this.label2.Size = new Size(717, 31);
      this.label2.TabIndex = 50;
      this.label2.Text = "Datenübernahme aus Vorgängerversionen in WelleNex 2015";
      // 
      // panelTop
      // 
      this.panelTop.BackColor = Color.FromArgb(65, 131, 193);
      this.panelTop.Controls.Add(this.pnlDesigner);
      this.panelTop.Controls.Add(this.label2);
      this.panelTop.Dock = DockStyle.Top;
      this.panelTop.Location = new Point(0, 0);
      this.panelTop.Name = "panelTop";
      this.panelTop.Size = new Size(858, 72);
      this.panelTop.TabIndex = 37;
      // 
      // panelAuswahl
      // 
      this.panelAuswahl.BackColor = Color.FromArgb(65, 131, 193);
      this.panelAuswahl.Controls.Add(this.groupBox1);
      this.panelAuswahl.Controls.Add(this.label4);
      this.panelAuswahl.Controls.Add(this.label1);
      this.panelAuswahl.Controls.Add(this.lblAuswahl);
      this.panelAuswahl.Dock = DockStyle.Left;
      this.panelAuswahl.Location = new Point(0, 72);
      this.panelAuswahl.Name = "panelAuswahl";
      this.panelAuswahl.Size = new Size(300, 448);
      this.panelAuswahl.TabIndex = 38;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.radKB14);
      this.groupBox1.Controls.Add(this.radKB4);
      this.groupBox1.Controls.Add(this.radKB09);
      this.groupBox1.Controls.Add(this.radKB13);
      this.groupBox1.Controls.Add(this.radKB12);
      this.groupBox1.Controls.Add(this.radKB08);
      this.groupBox1.Controls.Add(this.radKB10);
      this.groupBox1.Controls.Add(this.radKB11);
      this.groupBox1.Location = new Point(116, 107);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new Size(151, 208);
      this.groupBox1.TabIndex = 317;
      this.groupBox1.TabStop = false;
      // 
      // radKB14
      // 
      this.radKB14.AutoSize = true;
      this.radKB14.ForeColor = Color.FromArgb(240, 240, 240);
      this.radKB14.Location = new Point(6, 14);
      this.radKB14.Name = "radKB14";
      this.radKB14.Size = new Size(107, 17);
      this.radKB14.TabIndex = 320;
      this.radKB14.Text = "von WelleNex 2014";
      this.radKB14.UseVisualStyleBackColor = true;
      this.radKB14.CheckedChanged += new System.EventHandler(this.radKB14_CheckedChanged);
      // 
      // radKB4
      // 
      this.radKB4.AutoSize = true;
      this.radKB4.ForeColor = Color.FromArgb(240, 240, 240);
      this.radKB4.Location = new Point(6, 175);
      this.radKB4.Name = "radKB4";
      this.radKB4.Size = new Size(89, 17);
      this.radKB4.TabIndex = 319;
      this.radKB4.Text = "von WelleNex 4";
      this.radKB4.UseVisualStyleBackColor = true;
      this.radKB4.CheckedChanged += new System.EventHandler(this.radKB4_CheckedChanged);
      // 
      // radKB09
      // 
      this.radKB09.AutoSize = true;
      this.radKB09.ForeColor = Color.FromArgb(240, 240, 240);
      this.radKB09.Location = new Point(6, 129);
      this.radKB09.Name = "radKB09";
      this.radKB09.Size = new Size(107, 17);
      this.radKB09.TabIndex = 318;
      this.radKB09.Text = "von WelleNex 2009";
      this.radKB09.UseVisualStyleBackColor = true;
      this.radKB09.CheckedChanged += new System.EventHandler(this.radKB09_CheckedChanged);
      // 
      // radKB13
      // 
      this.radKB13.AutoSize = true;
      this.radKB13.ForeColor = Color.FromArgb(240, 240, 240);
      this.radKB13.Location = new Point(6, 37);
      this.radKB13.Name = "radKB13";
      this.radKB13.Size = new Size(107, 17);
      this.radKB13.TabIndex = 312;
      this.radKB13.Text = "von WelleNex 2013";
      this.radKB13.UseVisualStyleBackColor = true;
      this.radKB13.CheckedChanged += new System.EventHandler(this.radKB13_CheckedChanged);
      // 
      // radKB12
      // 
      this.radKB12.AutoSize = true;
      this.radKB12.ForeColor = Color.FromArgb(240, 240, 240);
      this.radKB12.Location = new Point(6, 60);
      this.radKB12.Name = "radKB12";
      this.radKB12.Size = new Size(107, 17);
      this.radKB12.TabIndex = 316;
      this.radKB12.Text = "von WelleNex 2012";
      this.radKB12.UseVisualStyleBackColor = true;
      this.radKB12.CheckedChanged += new System.EventHandler(this.radKB12_CheckedChanged);
      // 
      // radKB08
      // 
      this.radKB08.AutoSize = true;
      this.radKB08.ForeColor = Color.FromArgb(240, 240, 240);
      this.radKB08.Location = new Point(6, 152);
      this.radKB08.Name = "radKB08";
      this.radKB08.Size = new Size(107, 17);
      this.radKB08.TabIndex = 313;
      this.radKB08.Text = "von WelleNex 2008";
      this.radKB08.UseVisualStyleBackColor = true;
      this.radKB08.CheckedChanged += new System.EventHandler(this.radKB08_CheckedChanged);
      // 
      // radKB10
      // 
      this.radKB10.AutoSize = true;
      this.radKB10.ForeColor = Color.FromArgb(240, 240, 240);
      this.radKB10.Location = new Point(6, 106);
      this.radKB10.Name = "radKB10";
      this.radKB10.Size = new Size(107, 17);
      this.radKB10.TabIndex = 314;
      this.radKB10.Text = "von WelleNex 2010";
      this.radKB10.UseVisualStyleBackColor = true;
      this.radKB10.CheckedChanged += new System.EventHandler(this.radKB10_CheckedChanged);
      // 
      // radKB11
      // 
      this.radKB11.AutoSize = true;
      this.radKB11.ForeColor = Color.FromArgb(240, 240, 240);
      this.radKB11.Location = new Point(6, 83);
      this.radKB11.Name = "radKB11";
      this.radKB11.Size = new Size(107, 17);
      this.radKB11.TabIndex = 315;
      this.radKB11.Text = "von WelleNex 2011";
      this.radKB11.UseVisualStyleBackColor = true;
      this.radKB11.CheckedChanged += new System.EventHandler(this.radKB11_CheckedChanged);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.BackColor = Color.Transparent;
      this.label4.Font = new Font("Microsoft Sans Serif", 72F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.label4.ForeColor = Color.FromArgb(240, 240, 240);
      this.label4.Location = new Point(12, 4);
      this.label4.Name = "label4";
      this.label4.Size = new Size(98, 108);
      this.label4.TabIndex = 58;
      this.label4.Text = "1";
      // 
      // panelCheck
      // 
      this.panelCheck.Controls.Add(this.lblProgressGlobal);
      this.panelCheck.Controls.Add(this.lblProgressbar);
      this.panelCheck.Controls.Add(this.progressBarOverall);
      this.panelCheck.Controls.Add(this.progressBarDetails);
      this.panelCheck.Controls.Add(this.btnMigrate);
      this.panelCheck.Controls.Add(this.btnAbbrechen);
      this.panelCheck.Controls.Add(this.txtSelected);
      this.panelCheck.Controls.Add(this.label5);
      this.panelCheck.Controls.Add(this.lblHeader);
      this.panelCheck.Controls.Add(this.panelMandanten);
      this.panelCheck.Controls.Add(this.btnMigrateOld);
      this.panelCheck.Dock = DockStyle.Fill;
      this.panelCheck.Location = new Point(300, 72);
      this.panelCheck.Name = "panelCheck";
      this.panelCheck.Size = new Size(558, 448);
      this.panelCheck.TabIndex = 39;
      // 
      // lblProgressGlobal
      // 
      this.lblProgressGlobal.AutoSize = true;
      this.lblProgressGlobal.Location = new Point(117, 247);
      this.lblProgressGlobal.Name = "lblProgressGlobal";
      this.lblProgressGlobal.Size = new Size(86, 13);
      this.lblProgressGlobal.TabIndex = 315;
      this.lblProgressGlobal.Text = "Gesamtfortschritt";
      this.lblProgressGlobal.Visible = false;
      // 
      // lblProgressbar
      // 
      this.lblProgressbar.AutoSize = true;
      this.lblProgressbar.Location = new Point(117, 289);
      this.lblProgressbar.Name = "lblProgressbar";
      this.lblProgressbar.Size = new Size(67, 13);
      this.lblProgressbar.TabIndex = 314;
      this.lblProgressbar.Text = "Teilfortschritt";
      this.lblProgressbar.Visible = false;
      // 
      // progressBarOverall
      // 
      this.progressBarOverall.Location = new Point(116, 263);
      this.progressBarOverall.Name = "progressBarOverall";
      this.progressBarOverall.Size = new Size(399, 23);
      this.progressBarOverall.TabIndex = 313;
      this.progressBarOverall.Visible = false;
      // 
      // progressBarDetails
      // 
      this.progressBarDetails.Location = new Point(116, 305);
      this.progressBarDetails.Name = "progressBarDetails";
      this.progressBarDetails.Size = new Size(399, 23);
      this.progressBarDetails.TabIndex = 312;
      this.progressBarDetails.Visible = false;
      // 
      // btnMigrate
      // 
      this.btnMigrate.Image = ((Image)(resources.GetObject("btnMigrate.Image")));
      this.btnMigrate.ImageAlign = ContentAlignment.MiddleLeft;
      this.btnMigrate.Location = new Point(343, 170);
      this.btnMigrate.Name = "btnMigrate";
      this.btnMigrate.Size = new Size(173, 45);
      this.btnMigrate.TabIndex = 311;
      this.btnMigrate.Text = "Datenübernahme\r\njetzt starten";
      this.btnMigrate.UseVisualStyleBackColor = true;
      this.btnMigrate.Visible = false;
      this.btnMigrate.Click += new System.EventHandler(this.btnMigrate_Click);
      // 
      // btnAbbrechen
      // 
      this.btnAbbrechen.Image = ((Image)(resources.GetObject("btnAbbrechen.Image")));
      this.btnAbbrechen.ImageAlign = ContentAlignment.MiddleLeft;
      this.btnAbbrechen.Location = new Point(116, 170);
      this.btnAbbrechen.Name = "btnAbbrechen";
      this.btnAbbrechen.Size = new Size(90, 45);
      this.btnAbbrechen.TabIndex = 310;
      this.btnAbbrechen.Text = "   Abbrechen";
      this.btnAbbrechen.UseVisualStyleBackColor = true;
      this.btnAbbrechen.Visible = false;
      this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
      // 
      // txtSelected
      // 
      this.txtSelected.Enabled = false;
      this.txtSelected.ForeColor = Color.Black;
      this.txtSelected.Location = new Point(116, 56);
      this.txtSelected.Multiline = true;
      this.txtSelected.Name = "txtSelected";
      this.txtSelected.Size = new Size(399, 108);
      this.txtSelected.TabIndex = 308;
      this.txtSelected.Text = "Pfad ...";
      this.txtSelected.Visible = false;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.BackColor = Color.Transparent;
      this.label5.Font = new Font("Microsoft Sans Serif", 72F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.label5.ForeColor = Color.FromArgb(240, 240, 240);
      this.label5.Location = new Point(6, 4);
      this.label5.Name = "label5";
      this.label5.Size = new Size(98, 108);
      this.label5.TabIndex = 59;
      this.label5.Text = "2";
      this.label5.Visible = false;
      // 
      // panelMandanten
      // 
      this.panelMandanten.Controls.Add(this.btnMandantTo);
      this.panelMandanten.Controls.Add(this.txtMandantSelectedTo);
      this.panelMandanten.Controls.Add(this.btnOpen);
      this.panelMandanten.Controls.Add(this.txtAndere);
      this.panelMandanten.Controls.Add(this.lblMandantAnleitung);
      this.panelMandanten.Location = new Point(101, 45);
      this.panelMandanten.Name = "panelMandanten";
      this.panelMandanten.Size = new Size(450, 123);
      this.panelMandanten.TabIndex = 307;
      this.panelMandanten.Visible = false;
      // 
      // btnMandantTo
      // 
      this.btnMandantTo.Image = ((Image)(resources.GetObject("btnMandantTo.Image")));
      this.btnMandantTo.ImageAlign = ContentAlignment.MiddleLeft;
      this.btnMandantTo.Location = new Point(15, 76);
      this.btnMandantTo.Name = "btnMandantTo";
      this.btnMandantTo.Size = new Size(90, 35);
      this.btnMandantTo.TabIndex = 313;
      this.btnMandantTo.Text = "Nach";
      this.btnMandantTo.UseVisualStyleBackColor = true;
      this.btnMandantTo.Click += new System.EventHandler(this.btnMandantTo_Click);
      // 
      // txtMandantSelectedTo
      // 
      this.txtMandantSelectedTo.Enabled = false;
      this.txtMandantSelectedTo.ForeColor = Color.Black;
      this.txtMandantSelectedTo.Location = new Point(111, 76);
      this.txtMandantSelectedTo.Multiline = true;
      this.txtMandantSelectedTo.Name = "txtMandantSelectedTo";
      this.txtMandantSelectedTo.Size = new Size(250, 35);
      this.txtMandantSelectedTo.TabIndex = 311;
      this.txtMandantSelectedTo.Text = "Pfad nach ...";
      // 
      // btnOpen
      // 
      this.btnOpen.Image = ((Image)(resources.GetObject("btnOpen.Image")));
      this.btnOpen.ImageAlign = ContentAlignment.MiddleLeft;
      this.btnOpen.Location = new Point(15, 35);
      this.btnOpen.Name = "btnOpen";
      this.btnOpen.Size = new Size(90, 35);
      this.btnOpen.TabIndex = 312;
      this.btnOpen.Text = "Von";
      this.btnOpen.UseVisualStyleBackColor = true;
      this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
      // 
      // txtAndere
      // 
      this.txtAndere.Enabled = false;
      this.txtAndere.ForeColor = Color.Black;
      this.txtAndere.Location = new Point(111, 35);
      this.txtAndere.Multiline = true;
      this.txtAndere.Name = "txtAndere";
      this.txtAndere.Size = new Size(250, 35);
      this.txtAndere.TabIndex = 310;
      this.txtAndere.Text = "Pfad von ...";
      // 
      // btnMigrateOld
      // 
      this.btnMigrateOld.Image = ((Image)(resources.GetObject("btnMigrateOld.Image")));
      this.btnMigrateOld.ImageAlign = ContentAlignment.MiddleLeft;
      this.btnMigrateOld.Location = new Point(343, 170);
      this.btnMigrateOld.Name = "btnMigrateOld";
      this.btnMigrateOld.Size = new Size(173, 45);
      this.btnMigrateOld.TabIndex = 316;
      this.btnMigrateOld.Text = "Anleitung\r\njetzt öffnen";
      this.btnMigrateOld.UseVisualStyleBackColor = true;
      this.btnMigrateOld.Visible = false;
      this.btnMigrateOld.Click += new System.EventHandler(this.btnMigrateOld_Click);
      // 
      // SelsaVan
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.FromArgb(65, 131, 193);
      this.ClientSize = new Size(858, 520);
      this.Controls.Add(this.panelCheck);
      this.Controls.Add(this.panelAuswahl);
      this.Controls.Add(this.panelTop);
      this.ForeColor = Color.Black;
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SelsaVan";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Datenübernahme aus Vorgängerversionen";
      this.pnlDesigner.ResumeLayout(false);
      this.pnlDesigner.PerformLayout();
      this.panelTop.ResumeLayout(false);
      this.panelTop.PerformLayout();
      this.panelAuswahl.ResumeLayout(false);
      this.panelAuswahl.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.panelCheck.ResumeLayout(false);
      this.panelCheck.PerformLayout();
      this.panelMandanten.ResumeLayout(false);
      this.panelMandanten.PerformLayout();
      this.ResumeLayout(false);
    }

    private Label lblAuswahl;
    private Label lblMandantAnleitung;
    private Label lblHeader;
    private Label label1;
    private Panel pnlDesigner;
    private Label label3;
    private Label lblSchlusstext;
    private Label label2;
    private Panel panelTop;
    private Panel panelAuswahl;
    private Panel panelCheck;
    private Label label4;
    private Label label5;
    private Panel panelMandanten;
    private TextBox txtSelected;
    private TextBox txtMandantSelectedTo;
    private TextBox txtAndere;
    private Button btnAbbrechen;
    private Button btnMigrate;
    private Button btnMandantTo;
    private Button btnOpen;
    private RadioButton radKB12;
    private RadioButton radKB11;
    private RadioButton radKB10;
    private RadioButton radKB08;
    private RadioButton radKB13;
    private GroupBox groupBox1;
    private RadioButton radKB09;
    private RadioButton radKB4;
    private Label lblProgressbar;
    private ProgressBar progressBarOverall;
    private ProgressBar progressBarDetails;
    private Label lblProgressGlobal;
    private Button btnMigrateOld;
    private RadioButton radKB14;
  }
}
