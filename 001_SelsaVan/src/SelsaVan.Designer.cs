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
      this.lblAuswahlTitel = new Label();
      this.pnlDesigner = new Panel();
      this.lblHinweis = new Label();
      this.lblSchlusstext = new Label();
      this.lblTitel = new Label();
      this.panelTop = new Panel();
      this.panelAuswahl = new Panel();
      this.grpVersionen = new GroupBox();
      this.radKB14 = new RadioButton();
      this.radKB4 = new RadioButton();
      this.radKB09 = new RadioButton();
      this.radKB13 = new RadioButton();
      this.radKB12 = new RadioButton();
      this.radKB08 = new RadioButton();
      this.radKB10 = new RadioButton();
      this.radKB11 = new RadioButton();
      this.lblSchritt1 = new Label();
      this.panelCheck = new Panel();
      this.lblProgressGlobal = new Label();
      this.lblProgressbar = new Label();
      this.progressBarOverall = new ProgressBar();
      this.progressBarDetails = new ProgressBar();
      this.btnMigrate = new Button();
      this.btnAbbrechen = new Button();
      this.txtSelected = new TextBox();
      this.lblSchritt2 = new Label();
      this.panelMandanten = new Panel();
      this.btnMandantTo = new Button();
      this.txtMandantSelectedTo = new TextBox();
      this.btnOpen = new Button();
      this.txtAndere = new TextBox();
      this.btnMigrateOld = new Button();
      this.pnlDesigner.SuspendLayout();
      this.panelTop.SuspendLayout();
      this.panelAuswahl.SuspendLayout();
      this.grpVersionen.SuspendLayout();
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
      // lblAuswahlTitel
      // 
      this.lblAuswahlTitel.AutoSize = true;
      this.lblAuswahlTitel.BackColor = Color.Transparent;
      this.lblAuswahlTitel.Font = new Font("Microsoft Sans Serif", 20.25F);
      this.lblAuswahlTitel.ForeColor = Color.FromArgb(240, 240, 240);
      this.lblAuswahlTitel.Location = new Point(116, 22);
      this.lblAuswahlTitel.Name = "lblAuswahlTitel";
      this.lblAuswahlTitel.Size = new Size(117, 31);
      this.lblAuswahlTitel.TabIndex = 49;
      this.lblAuswahlTitel.Text = "Auswahl";
      // 
      // pnlDesigner
      // 
      this.pnlDesigner.Controls.Add(this.lblHinweis);
      this.pnlDesigner.Controls.Add(this.lblSchlusstext);
      this.pnlDesigner.Location = new Point(520, 49);
      this.pnlDesigner.Name = "pnlDesigner";
      this.pnlDesigner.Size = new Size(402, 138);
      this.pnlDesigner.TabIndex = 44;
      this.pnlDesigner.Visible = false;
      // 
      // lblHinweis
      // 
      this.lblHinweis.AutoSize = true;
      this.lblHinweis.BackColor = Color.Transparent;
      this.lblHinweis.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.lblHinweis.ForeColor = Color.FromArgb(240, 240, 240);
      this.lblHinweis.Location = new Point(25, 16);
      this.lblHinweis.Name = "lblHinweis";
      this.lblHinweis.Size = new Size(238, 31);
      this.lblHinweis.TabIndex = 32;
      this.lblHinweis.Text = "Wichtiger Hinweis:";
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
      // lblTitel
      // 
      this.lblTitel.AutoSize = true;
      this.lblTitel.BackColor = Color.Transparent;
      this.lblTitel.Font = new Font("Microsoft Sans Serif", 20.25F);
      this.lblTitel.ForeColor = Color.FromArgb(240, 240, 240);
      this.lblTitel.Location = new Point(12, 20);
      this.lblTitel.Name = "lblTitel";
      this.lblTitel.Size = new Size(717, 31);
      this.lblTitel.TabIndex = 50;
      this.lblTitel.Text = "Datenübernahme aus Vorgängerversionen in WelleNex 2015";
      // 
      // panelTop
      // 
      this.panelTop.BackColor = Color.FromArgb(65, 131, 193);
      this.panelTop.Controls.Add(this.pnlDesigner);
      this.panelTop.Controls.Add(this.lblTitel);
      this.panelTop.Dock = DockStyle.Top;
      this.panelTop.Location = new Point(0, 0);
      this.panelTop.Name = "panelTop";
      this.panelTop.Size = new Size(858, 72);
      this.panelTop.TabIndex = 37;
      // 
      // panelAuswahl
      // 
      this.panelAuswahl.BackColor = Color.FromArgb(65, 131, 193);
      this.panelAuswahl.Controls.Add(this.grpVersionen);
      this.panelAuswahl.Controls.Add(this.lblSchritt1);
      this.panelAuswahl.Controls.Add(this.lblAuswahlTitel);
      this.panelAuswahl.Controls.Add(this.lblAuswahl);
      this.panelAuswahl.Dock = DockStyle.Left;
      this.panelAuswahl.Location = new Point(0, 72);
      this.panelAuswahl.Name = "panelAuswahl";
      this.panelAuswahl.Size = new Size(300, 448);
      this.panelAuswahl.TabIndex = 38;
      // 
      // grpVersionen
      // 
      this.grpVersionen.Controls.Add(this.radKB14);
      this.grpVersionen.Controls.Add(this.radKB4);
      this.grpVersionen.Controls.Add(this.radKB09);
      this.grpVersionen.Controls.Add(this.radKB13);
      this.grpVersionen.Controls.Add(this.radKB12);
      this.grpVersionen.Controls.Add(this.radKB08);
      this.grpVersionen.Controls.Add(this.radKB10);
      this.grpVersionen.Controls.Add(this.radKB11);
      this.grpVersionen.Location = new Point(116, 107);
      this.grpVersionen.Name = "grpVersionen";
      this.grpVersionen.Size = new Size(151, 208);
      this.grpVersionen.TabIndex = 317;
      this.grpVersionen.TabStop = false;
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
      // lblSchritt1
      // 
      this.lblSchritt1.AutoSize = true;
      this.lblSchritt1.BackColor = Color.Transparent;
      this.lblSchritt1.Font = new Font("Microsoft Sans Serif", 72F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.lblSchritt1.ForeColor = Color.FromArgb(240, 240, 240);
      this.lblSchritt1.Location = new Point(12, 4);
      this.lblSchritt1.Name = "lblSchritt1";
      this.lblSchritt1.Size = new Size(98, 108);
      this.lblSchritt1.TabIndex = 58;
      this.lblSchritt1.Text = "1";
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
      this.panelCheck.Controls.Add(this.lblSchritt2);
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
      // lblSchritt2
      // 
      this.lblSchritt2.AutoSize = true;
      this.lblSchritt2.BackColor = Color.Transparent;
      this.lblSchritt2.Font = new Font("Microsoft Sans Serif", 72F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.lblSchritt2.ForeColor = Color.FromArgb(240, 240, 240);
      this.lblSchritt2.Location = new Point(6, 4);
      this.lblSchritt2.Name = "lblSchritt2";
      this.lblSchritt2.Size = new Size(98, 108);
      this.lblSchritt2.TabIndex = 59;
      this.lblSchritt2.Text = "2";
      this.lblSchritt2.Visible = false;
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
      this.grpVersionen.ResumeLayout(false);
      this.grpVersionen.PerformLayout();
      this.panelCheck.ResumeLayout(false);
      this.panelCheck.PerformLayout();
      this.panelMandanten.ResumeLayout(false);
      this.panelMandanten.PerformLayout();
      this.ResumeLayout(false);
    }

    private Label lblAuswahl;
    private Label lblMandantAnleitung;
    private Label lblHeader;
    private Label lblAuswahlTitel;
    private Panel pnlDesigner;
    private Label lblHinweis;
    private Label lblSchlusstext;
    private Label lblTitel;
    private Panel panelTop;
    private Panel panelAuswahl;
    private Panel panelCheck;
    private Label lblSchritt1;
    private Label lblSchritt2;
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
    private GroupBox grpVersionen;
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
