namespace DiverOffice.Gui
{
    using System.Drawing;
    using System.Windows.Forms;

    using DiverOffice.Gui.Controls;

    partial class FormImportKNMIBaroData
    {
        /// <summary>
        /// The components
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Gets or sets the data series identifier.
        /// </summary>
        /// <value>
        /// The data series identifier.
        /// </value>
        public int DataSeriesId { get; private set; } = -1;

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportKNMIBaroData));
            this.stationsPanel = new System.Windows.Forms.Panel();
            this.voorschoten = new System.Windows.Forms.RadioButton();
            this.wilhelminadorp = new System.Windows.Forms.RadioButton();
            this.maastricht = new System.Windows.Forms.RadioButton();
            this.rotterdam = new System.Windows.Forms.RadioButton();
            this.cabauw = new System.Windows.Forms.RadioButton();
            this.lelyStad = new System.Windows.Forms.RadioButton();
            this.marknesse = new System.Windows.Forms.RadioButton();
            this.lauwersoog = new System.Windows.Forms.RadioButton();
            this.hoorn = new System.Windows.Forms.RadioButton();
            this.vlieland = new System.Windows.Forms.RadioButton();
            this.leeuwarden = new System.Windows.Forms.RadioButton();
            this.nieuwBeerta = new System.Windows.Forms.RadioButton();
            this.eelde = new System.Windows.Forms.RadioButton();
            this.stavoren = new System.Windows.Forms.RadioButton();
            this.hoogeveen = new System.Windows.Forms.RadioButton();
            this.heino = new System.Windows.Forms.RadioButton();
            this.twenthe = new System.Windows.Forms.RadioButton();
            this.hupsel = new System.Windows.Forms.RadioButton();
            this.deelen = new System.Windows.Forms.RadioButton();
            this.schiphol = new System.Windows.Forms.RadioButton();
            this.soesterberg = new System.Windows.Forms.RadioButton();
            this.deBilt = new System.Windows.Forms.RadioButton();
            this.herwijnen = new System.Windows.Forms.RadioButton();
            this.volkel = new System.Windows.Forms.RadioButton();
            this.arcen = new System.Windows.Forms.RadioButton();
            this.ell = new System.Windows.Forms.RadioButton();
            this.eindhoven = new System.Windows.Forms.RadioButton();
            this.gilzeRijen = new System.Windows.Forms.RadioButton();
            this.woensdrecht = new System.Windows.Forms.RadioButton();
            this.westdorp = new System.Windows.Forms.RadioButton();
            this.vlissingen = new System.Windows.Forms.RadioButton();
            this.hoekVanHolland = new System.Windows.Forms.RadioButton();
            this.deKooy = new System.Windows.Forms.RadioButton();
            this.berkhout = new System.Windows.Forms.RadioButton();
            this.wijkAanZee = new System.Windows.Forms.RadioButton();
            this.ijmuiden = new System.Windows.Forms.RadioButton();
            this.valkenburg = new System.Windows.Forms.RadioButton();
            this.panelFilterAndButtons = new System.Windows.Forms.Panel();
            this.decimalTextboxElevationToNap = new DiverOffice.Gui.Controls.DecimalTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.importButton = new System.Windows.Forms.Button();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.selectedStation = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelElevation = new System.Windows.Forms.Panel();
            this.stationsPanel.SuspendLayout();
            this.panelFilterAndButtons.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelElevation.SuspendLayout();
            this.SuspendLayout();
            // 
            // stationsPanel
            // 
            this.stationsPanel.BackgroundImage = global::DiverOffice.Gui.Properties.Resources.KNMI_stations;
            resources.ApplyResources(this.stationsPanel, "stationsPanel");
            this.stationsPanel.Controls.Add(this.voorschoten);
            this.stationsPanel.Controls.Add(this.wilhelminadorp);
            this.stationsPanel.Controls.Add(this.maastricht);
            this.stationsPanel.Controls.Add(this.rotterdam);
            this.stationsPanel.Controls.Add(this.cabauw);
            this.stationsPanel.Controls.Add(this.lelyStad);
            this.stationsPanel.Controls.Add(this.marknesse);
            this.stationsPanel.Controls.Add(this.lauwersoog);
            this.stationsPanel.Controls.Add(this.hoorn);
            this.stationsPanel.Controls.Add(this.vlieland);
            this.stationsPanel.Controls.Add(this.leeuwarden);
            this.stationsPanel.Controls.Add(this.nieuwBeerta);
            this.stationsPanel.Controls.Add(this.eelde);
            this.stationsPanel.Controls.Add(this.stavoren);
            this.stationsPanel.Controls.Add(this.hoogeveen);
            this.stationsPanel.Controls.Add(this.heino);
            this.stationsPanel.Controls.Add(this.twenthe);
            this.stationsPanel.Controls.Add(this.hupsel);
            this.stationsPanel.Controls.Add(this.deelen);
            this.stationsPanel.Controls.Add(this.schiphol);
            this.stationsPanel.Controls.Add(this.soesterberg);
            this.stationsPanel.Controls.Add(this.deBilt);
            this.stationsPanel.Controls.Add(this.herwijnen);
            this.stationsPanel.Controls.Add(this.volkel);
            this.stationsPanel.Controls.Add(this.arcen);
            this.stationsPanel.Controls.Add(this.ell);
            this.stationsPanel.Controls.Add(this.eindhoven);
            this.stationsPanel.Controls.Add(this.gilzeRijen);
            this.stationsPanel.Controls.Add(this.woensdrecht);
            this.stationsPanel.Controls.Add(this.westdorp);
            this.stationsPanel.Controls.Add(this.vlissingen);
            this.stationsPanel.Controls.Add(this.hoekVanHolland);
            this.stationsPanel.Controls.Add(this.deKooy);
            this.stationsPanel.Controls.Add(this.berkhout);
            this.stationsPanel.Controls.Add(this.wijkAanZee);
            this.stationsPanel.Controls.Add(this.ijmuiden);
            this.stationsPanel.Controls.Add(this.valkenburg);
            this.stationsPanel.Name = "stationsPanel";
            // 
            // voorschoten
            // 
            resources.ApplyResources(this.voorschoten, "voorschoten");
            this.voorschoten.BackColor = System.Drawing.Color.Transparent;
            this.voorschoten.Name = "voorschoten";
            this.voorschoten.TabStop = true;
            this.voorschoten.UseVisualStyleBackColor = false;
            this.voorschoten.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // wilhelminadorp
            // 
            resources.ApplyResources(this.wilhelminadorp, "wilhelminadorp");
            this.wilhelminadorp.BackColor = System.Drawing.Color.Transparent;
            this.wilhelminadorp.Name = "wilhelminadorp";
            this.wilhelminadorp.TabStop = true;
            this.wilhelminadorp.UseVisualStyleBackColor = false;
            this.wilhelminadorp.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // maastricht
            // 
            resources.ApplyResources(this.maastricht, "maastricht");
            this.maastricht.BackColor = System.Drawing.Color.Transparent;
            this.maastricht.Name = "maastricht";
            this.maastricht.TabStop = true;
            this.maastricht.UseVisualStyleBackColor = false;
            this.maastricht.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // rotterdam
            // 
            resources.ApplyResources(this.rotterdam, "rotterdam");
            this.rotterdam.BackColor = System.Drawing.Color.Transparent;
            this.rotterdam.Name = "rotterdam";
            this.rotterdam.TabStop = true;
            this.rotterdam.UseVisualStyleBackColor = false;
            this.rotterdam.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // cabauw
            // 
            resources.ApplyResources(this.cabauw, "cabauw");
            this.cabauw.BackColor = System.Drawing.Color.Transparent;
            this.cabauw.Name = "cabauw";
            this.cabauw.TabStop = true;
            this.cabauw.UseVisualStyleBackColor = false;
            this.cabauw.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // lelyStad
            // 
            resources.ApplyResources(this.lelyStad, "lelyStad");
            this.lelyStad.BackColor = System.Drawing.Color.Transparent;
            this.lelyStad.Name = "lelyStad";
            this.lelyStad.TabStop = true;
            this.lelyStad.UseVisualStyleBackColor = false;
            this.lelyStad.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // marknesse
            // 
            resources.ApplyResources(this.marknesse, "marknesse");
            this.marknesse.BackColor = System.Drawing.Color.Transparent;
            this.marknesse.Name = "marknesse";
            this.marknesse.TabStop = true;
            this.marknesse.UseVisualStyleBackColor = false;
            this.marknesse.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // lauwersoog
            // 
            resources.ApplyResources(this.lauwersoog, "lauwersoog");
            this.lauwersoog.BackColor = System.Drawing.Color.Transparent;
            this.lauwersoog.Name = "lauwersoog";
            this.lauwersoog.TabStop = true;
            this.lauwersoog.UseVisualStyleBackColor = false;
            this.lauwersoog.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // hoorn
            // 
            resources.ApplyResources(this.hoorn, "hoorn");
            this.hoorn.BackColor = System.Drawing.Color.Transparent;
            this.hoorn.Name = "hoorn";
            this.hoorn.TabStop = true;
            this.hoorn.UseVisualStyleBackColor = false;
            this.hoorn.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // vlieland
            // 
            resources.ApplyResources(this.vlieland, "vlieland");
            this.vlieland.BackColor = System.Drawing.Color.Transparent;
            this.vlieland.Name = "vlieland";
            this.vlieland.TabStop = true;
            this.vlieland.UseVisualStyleBackColor = false;
            this.vlieland.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // leeuwarden
            // 
            resources.ApplyResources(this.leeuwarden, "leeuwarden");
            this.leeuwarden.BackColor = System.Drawing.Color.Transparent;
            this.leeuwarden.Name = "leeuwarden";
            this.leeuwarden.TabStop = true;
            this.leeuwarden.UseVisualStyleBackColor = false;
            this.leeuwarden.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // nieuwBeerta
            // 
            resources.ApplyResources(this.nieuwBeerta, "nieuwBeerta");
            this.nieuwBeerta.BackColor = System.Drawing.Color.Transparent;
            this.nieuwBeerta.Name = "nieuwBeerta";
            this.nieuwBeerta.TabStop = true;
            this.nieuwBeerta.UseVisualStyleBackColor = false;
            this.nieuwBeerta.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // eelde
            // 
            resources.ApplyResources(this.eelde, "eelde");
            this.eelde.BackColor = System.Drawing.Color.Transparent;
            this.eelde.Name = "eelde";
            this.eelde.TabStop = true;
            this.eelde.UseVisualStyleBackColor = false;
            this.eelde.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // stavoren
            // 
            resources.ApplyResources(this.stavoren, "stavoren");
            this.stavoren.BackColor = System.Drawing.Color.Transparent;
            this.stavoren.Name = "stavoren";
            this.stavoren.TabStop = true;
            this.stavoren.UseVisualStyleBackColor = false;
            this.stavoren.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // hoogeveen
            // 
            resources.ApplyResources(this.hoogeveen, "hoogeveen");
            this.hoogeveen.BackColor = System.Drawing.Color.Transparent;
            this.hoogeveen.Name = "hoogeveen";
            this.hoogeveen.TabStop = true;
            this.hoogeveen.UseVisualStyleBackColor = false;
            this.hoogeveen.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // heino
            // 
            resources.ApplyResources(this.heino, "heino");
            this.heino.BackColor = System.Drawing.Color.Transparent;
            this.heino.Name = "heino";
            this.heino.TabStop = true;
            this.heino.UseVisualStyleBackColor = false;
            this.heino.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // twenthe
            // 
            resources.ApplyResources(this.twenthe, "twenthe");
            this.twenthe.BackColor = System.Drawing.Color.Transparent;
            this.twenthe.Name = "twenthe";
            this.twenthe.TabStop = true;
            this.twenthe.UseVisualStyleBackColor = false;
            this.twenthe.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // hupsel
            // 
            resources.ApplyResources(this.hupsel, "hupsel");
            this.hupsel.BackColor = System.Drawing.Color.Transparent;
            this.hupsel.Name = "hupsel";
            this.hupsel.TabStop = true;
            this.hupsel.UseVisualStyleBackColor = false;
            this.hupsel.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // deelen
            // 
            resources.ApplyResources(this.deelen, "deelen");
            this.deelen.BackColor = System.Drawing.Color.Transparent;
            this.deelen.Name = "deelen";
            this.deelen.TabStop = true;
            this.deelen.UseVisualStyleBackColor = false;
            this.deelen.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // schiphol
            // 
            resources.ApplyResources(this.schiphol, "schiphol");
            this.schiphol.BackColor = System.Drawing.Color.Transparent;
            this.schiphol.Name = "schiphol";
            this.schiphol.TabStop = true;
            this.schiphol.UseVisualStyleBackColor = false;
            this.schiphol.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // soesterberg
            // 
            resources.ApplyResources(this.soesterberg, "soesterberg");
            this.soesterberg.BackColor = System.Drawing.Color.Transparent;
            this.soesterberg.Name = "soesterberg";
            this.soesterberg.TabStop = true;
            this.soesterberg.UseVisualStyleBackColor = false;
            this.soesterberg.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // deBilt
            // 
            resources.ApplyResources(this.deBilt, "deBilt");
            this.deBilt.BackColor = System.Drawing.Color.Transparent;
            this.deBilt.Name = "deBilt";
            this.deBilt.TabStop = true;
            this.deBilt.UseVisualStyleBackColor = false;
            this.deBilt.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // herwijnen
            // 
            resources.ApplyResources(this.herwijnen, "herwijnen");
            this.herwijnen.BackColor = System.Drawing.Color.Transparent;
            this.herwijnen.Name = "herwijnen";
            this.herwijnen.TabStop = true;
            this.herwijnen.UseVisualStyleBackColor = false;
            this.herwijnen.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // volkel
            // 
            resources.ApplyResources(this.volkel, "volkel");
            this.volkel.BackColor = System.Drawing.Color.Transparent;
            this.volkel.Name = "volkel";
            this.volkel.TabStop = true;
            this.volkel.UseVisualStyleBackColor = false;
            this.volkel.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // arcen
            // 
            resources.ApplyResources(this.arcen, "arcen");
            this.arcen.BackColor = System.Drawing.Color.Transparent;
            this.arcen.Name = "arcen";
            this.arcen.TabStop = true;
            this.arcen.UseVisualStyleBackColor = false;
            this.arcen.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // ell
            // 
            resources.ApplyResources(this.ell, "ell");
            this.ell.BackColor = System.Drawing.Color.Transparent;
            this.ell.Name = "ell";
            this.ell.TabStop = true;
            this.ell.UseVisualStyleBackColor = false;
            this.ell.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // eindhoven
            // 
            resources.ApplyResources(this.eindhoven, "eindhoven");
            this.eindhoven.BackColor = System.Drawing.Color.Transparent;
            this.eindhoven.Name = "eindhoven";
            this.eindhoven.TabStop = true;
            this.eindhoven.UseVisualStyleBackColor = false;
            this.eindhoven.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // gilzeRijen
            // 
            resources.ApplyResources(this.gilzeRijen, "gilzeRijen");
            this.gilzeRijen.BackColor = System.Drawing.Color.Transparent;
            this.gilzeRijen.Name = "gilzeRijen";
            this.gilzeRijen.TabStop = true;
            this.gilzeRijen.UseVisualStyleBackColor = false;
            this.gilzeRijen.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // woensdrecht
            // 
            resources.ApplyResources(this.woensdrecht, "woensdrecht");
            this.woensdrecht.BackColor = System.Drawing.Color.Transparent;
            this.woensdrecht.Name = "woensdrecht";
            this.woensdrecht.TabStop = true;
            this.woensdrecht.UseVisualStyleBackColor = false;
            this.woensdrecht.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // westdorp
            // 
            resources.ApplyResources(this.westdorp, "westdorp");
            this.westdorp.BackColor = System.Drawing.Color.Transparent;
            this.westdorp.Name = "westdorp";
            this.westdorp.TabStop = true;
            this.westdorp.UseVisualStyleBackColor = false;
            this.westdorp.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // vlissingen
            // 
            resources.ApplyResources(this.vlissingen, "vlissingen");
            this.vlissingen.BackColor = System.Drawing.Color.Transparent;
            this.vlissingen.Name = "vlissingen";
            this.vlissingen.TabStop = true;
            this.vlissingen.UseVisualStyleBackColor = false;
            this.vlissingen.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // hoekVanHolland
            // 
            resources.ApplyResources(this.hoekVanHolland, "hoekVanHolland");
            this.hoekVanHolland.BackColor = System.Drawing.Color.Transparent;
            this.hoekVanHolland.Name = "hoekVanHolland";
            this.hoekVanHolland.TabStop = true;
            this.hoekVanHolland.UseVisualStyleBackColor = false;
            this.hoekVanHolland.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // deKooy
            // 
            resources.ApplyResources(this.deKooy, "deKooy");
            this.deKooy.BackColor = System.Drawing.Color.Transparent;
            this.deKooy.Name = "deKooy";
            this.deKooy.TabStop = true;
            this.deKooy.UseVisualStyleBackColor = false;
            this.deKooy.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // berkhout
            // 
            resources.ApplyResources(this.berkhout, "berkhout");
            this.berkhout.BackColor = System.Drawing.Color.Transparent;
            this.berkhout.Name = "berkhout";
            this.berkhout.TabStop = true;
            this.berkhout.UseVisualStyleBackColor = false;
            this.berkhout.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // wijkAanZee
            // 
            resources.ApplyResources(this.wijkAanZee, "wijkAanZee");
            this.wijkAanZee.BackColor = System.Drawing.Color.Transparent;
            this.wijkAanZee.Name = "wijkAanZee";
            this.wijkAanZee.TabStop = true;
            this.wijkAanZee.UseVisualStyleBackColor = false;
            this.wijkAanZee.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // ijmuiden
            // 
            resources.ApplyResources(this.ijmuiden, "ijmuiden");
            this.ijmuiden.BackColor = System.Drawing.Color.Transparent;
            this.ijmuiden.Name = "ijmuiden";
            this.ijmuiden.TabStop = true;
            this.ijmuiden.UseVisualStyleBackColor = false;
            this.ijmuiden.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // valkenburg
            // 
            resources.ApplyResources(this.valkenburg, "valkenburg");
            this.valkenburg.BackColor = System.Drawing.Color.Transparent;
            this.valkenburg.Name = "valkenburg";
            this.valkenburg.TabStop = true;
            this.valkenburg.UseVisualStyleBackColor = false;
            this.valkenburg.CheckedChanged += new System.EventHandler(this.OnStationSelectedChanged);
            // 
            // panelFilterAndButtons
            // 
            resources.ApplyResources(this.panelFilterAndButtons, "panelFilterAndButtons");
            this.panelFilterAndButtons.Controls.Add(this.panelElevation);
            this.panelFilterAndButtons.Controls.Add(this.buttonCancel);
            this.panelFilterAndButtons.Controls.Add(this.endDateTimePicker);
            this.panelFilterAndButtons.Controls.Add(this.importButton);
            this.panelFilterAndButtons.Controls.Add(this.startDateTimePicker);
            this.panelFilterAndButtons.Controls.Add(this.label3);
            this.panelFilterAndButtons.Controls.Add(this.label2);
            this.panelFilterAndButtons.Controls.Add(this.selectedStation);
            this.panelFilterAndButtons.Controls.Add(this.label1);
            this.panelFilterAndButtons.Name = "panelFilterAndButtons";
            // 
            // decimalTextboxElevationToNap
            // 
            this.decimalTextboxElevationToNap.AllowDecimal = true;
            this.decimalTextboxElevationToNap.AllowNegative = true;
            this.decimalTextboxElevationToNap.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextboxElevationToNap.CheckPrecision = false;
            this.decimalTextboxElevationToNap.DecimalPrecision = ((byte)(8));
            this.decimalTextboxElevationToNap.DecimalScaleOnFocus = ((byte)(2));
            this.decimalTextboxElevationToNap.DecimalScaleOnLostFocus = ((byte)(2));
            this.decimalTextboxElevationToNap.DecimalValue = null;
            resources.ApplyResources(this.decimalTextboxElevationToNap, "decimalTextboxElevationToNap");
            this.decimalTextboxElevationToNap.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.decimalTextboxElevationToNap.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.decimalTextboxElevationToNap.Name = "decimalTextboxElevationToNap";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // endDateTimePicker
            // 
            this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.endDateTimePicker, "endDateTimePicker");
            this.endDateTimePicker.MinDate = new System.DateTime(1991, 1, 1, 0, 0, 0, 0);
            this.endDateTimePicker.Name = "endDateTimePicker";
            // 
            // importButton
            // 
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Name = "importButton";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.OnImportButtonClick);
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.startDateTimePicker, "startDateTimePicker");
            this.startDateTimePicker.MinDate = new System.DateTime(1991, 1, 1, 0, 0, 0, 0);
            this.startDateTimePicker.Name = "startDateTimePicker";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // selectedStation
            // 
            resources.ApplyResources(this.selectedStation, "selectedStation");
            this.selectedStation.Name = "selectedStation";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelFilterAndButtons);
            this.panel1.Controls.Add(this.stationsPanel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelElevation
            // 
            this.panelElevation.Controls.Add(this.decimalTextboxElevationToNap);
            this.panelElevation.Controls.Add(this.label5);
            this.panelElevation.Controls.Add(this.label4);
            resources.ApplyResources(this.panelElevation, "panelElevation");
            this.panelElevation.Name = "panelElevation";
            // 
            // FormImportKNMIBaroData
            // 
            this.AcceptButton = this.importButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormImportKNMIBaroData";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.stationsPanel.ResumeLayout(false);
            this.stationsPanel.PerformLayout();
            this.panelFilterAndButtons.ResumeLayout(false);
            this.panelFilterAndButtons.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panelElevation.ResumeLayout(false);
            this.panelElevation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The stations panel
        /// </summary>
        private Panel stationsPanel;

        /// <summary>
        /// The valkenburg
        /// </summary>
        private RadioButton valkenburg;

        /// <summary>
        /// The panel filter and buttons
        /// </summary>
        private Panel panelFilterAndButtons;

        /// <summary>
        /// The wilhelminadorp
        /// </summary>
        private RadioButton wilhelminadorp;

        /// <summary>
        /// The maastricht
        /// </summary>
        private RadioButton maastricht;

        /// <summary>
        /// The rotterdam
        /// </summary>
        private RadioButton rotterdam;

        /// <summary>
        /// The cabauw
        /// </summary>
        private RadioButton cabauw;

        /// <summary>
        /// The lely stad
        /// </summary>
        private RadioButton lelyStad;

        /// <summary>
        /// The marknesse
        /// </summary>
        private RadioButton marknesse;

        /// <summary>
        /// The hoogeveen
        /// </summary>
        private RadioButton hoogeveen;

        /// <summary>
        /// The heino
        /// </summary>
        private RadioButton heino;

        /// <summary>
        /// The twenthe
        /// </summary>
        private RadioButton twenthe;

        /// <summary>
        /// The hupsel
        /// </summary>
        private RadioButton hupsel;

        /// <summary>
        /// The deelen
        /// </summary>
        private RadioButton deelen;

        /// <summary>
        /// The schiphol
        /// </summary>
        private RadioButton schiphol;

        /// <summary>
        /// The soesterberg
        /// </summary>
        private RadioButton soesterberg;

        /// <summary>
        /// The de bilt
        /// </summary>
        private RadioButton deBilt;

        /// <summary>
        /// The herwijnen
        /// </summary>
        private RadioButton herwijnen;

        /// <summary>
        /// The volkel
        /// </summary>
        private RadioButton volkel;

        /// <summary>
        /// The arcen
        /// </summary>
        private RadioButton arcen;

        /// <summary>
        /// The ell
        /// </summary>
        private RadioButton ell;

        /// <summary>
        /// The eindhoven
        /// </summary>
        private RadioButton eindhoven;

        /// <summary>
        /// The gilze rijen
        /// </summary>
        private RadioButton gilzeRijen;

        /// <summary>
        /// The woensdrecht
        /// </summary>
        private RadioButton woensdrecht;

        /// <summary>
        /// The westdorp
        /// </summary>
        private RadioButton westdorp;

        /// <summary>
        /// The vlissingen
        /// </summary>
        private RadioButton vlissingen;

        /// <summary>
        /// The hoek van holland
        /// </summary>
        private RadioButton hoekVanHolland;

        /// <summary>
        /// The de kooy
        /// </summary>
        private RadioButton deKooy;

        /// <summary>
        /// The berkhout
        /// </summary>
        private RadioButton berkhout;

        /// <summary>
        /// The wijk aan zee
        /// </summary>
        private RadioButton wijkAanZee;

        /// <summary>
        /// The ijmuiden
        /// </summary>
        private RadioButton ijmuiden;

        /// <summary>
        /// The lauwersoog
        /// </summary>
        private RadioButton lauwersoog;

        /// <summary>
        /// The hoorn
        /// </summary>
        private RadioButton hoorn;

        /// <summary>
        /// The vlieland
        /// </summary>
        private RadioButton vlieland;

        /// <summary>
        /// The leeuwarden
        /// </summary>
        private RadioButton leeuwarden;

        /// <summary>
        /// The nieuw beerta
        /// </summary>
        private RadioButton nieuwBeerta;

        /// <summary>
        /// The eelde
        /// </summary>
        private RadioButton eelde;

        /// <summary>
        /// The stavoren
        /// </summary>
        private RadioButton stavoren;

        /// <summary>
        /// The selected station
        /// </summary>
        private TextBox selectedStation;

        /// <summary>
        /// The label1
        /// </summary>
        private Label label1;

        /// <summary>
        /// The import button
        /// </summary>
        private Button importButton;

        /// <summary>
        /// The label4
        /// </summary>
        private Label label4;

        /// <summary>
        /// The end date time picker
        /// </summary>
        private DateTimePicker endDateTimePicker;

        /// <summary>
        /// The start date time picker
        /// </summary>
        private DateTimePicker startDateTimePicker;

        /// <summary>
        /// The label3
        /// </summary>
        private Label label3;

        /// <summary>
        /// The label2
        /// </summary>
        private Label label2;

        /// <summary>
        /// The button cancel
        /// </summary>
        private Button buttonCancel;

        /// <summary>
        /// The label5
        /// </summary>
        private Label label5;

        /// <summary>
        /// The decimal textbox elevation to nap
        /// </summary>
        private DecimalTextBox decimalTextboxElevationToNap;

        /// <summary>
        /// The status strip1
        /// </summary>
        private StatusStrip statusStrip1;

        /// <summary>
        /// The tool strip status label1
        /// </summary>
        private ToolStripStatusLabel toolStripStatusLabel1;

        /// <summary>
        /// The voorschoten
        /// </summary>
        private RadioButton voorschoten;

        /// <summary>
        /// The panel1
        /// </summary>
        private Panel panel1;

        /// <summary>
        /// The panel elevation
        /// </summary>
        private Panel panelElevation;
    }
}
