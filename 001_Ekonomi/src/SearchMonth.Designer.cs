namespace Ekonomi {
	public partial class SearchMonth : System.Windows.Forms.Form {

		/// <summary>
		/// Denna kod anropades av Visual Studio två gånger, men ska anropas en gång. Så kan jag räkna ut hur högt fönstret skall vara
		/// för att inte ryckig uppdatering skall ske.
		/// </summary>
		private void ResizeFormOnce(System.Windows.Forms.Form form) {
			System.Drawing.Size size = form.Size;
			System.Drawing.Size sizeOuter = form.Size;
			System.Drawing.Point sizeOuterPoint = new System.Drawing.Point(System.Convert.ToInt32(autoScaleExtraX) + sizeOuter.Width, System.Convert.ToInt32(autoScaleExtraY) + size.Height);
			System.Drawing.Size sizeOuterSize = new System.Drawing.Size(sizeOuterPoint);

			try { form.MaximumSize = sizeOuterSize; }
			catch (System.Exception){ }
			try { form.Size = sizeOuterSize; }
			catch (System.Exception) { }
			try { form.MinimumSize = sizeOuterSize; }
			catch (System.Exception){ }
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.checkBoxJanNo = new System.Windows.Forms.CheckBox();
			this.checkBoxJanYes = new System.Windows.Forms.CheckBox();
			this.labelJan = new System.Windows.Forms.Label();
			this.checkBoxFebNo = new System.Windows.Forms.CheckBox();
			this.checkBoxFebYes = new System.Windows.Forms.CheckBox();
			this.labelFeb = new System.Windows.Forms.Label();
			this.checkBoxMarNo = new System.Windows.Forms.CheckBox();
			this.checkBoxMarYes = new System.Windows.Forms.CheckBox();
			this.labelMar = new System.Windows.Forms.Label();
			this.checkBoxAprNo = new System.Windows.Forms.CheckBox();
			this.checkBoxAprYes = new System.Windows.Forms.CheckBox();
			this.labelApr = new System.Windows.Forms.Label();
			this.checkBoxMayNo = new System.Windows.Forms.CheckBox();
			this.checkBoxMayYes = new System.Windows.Forms.CheckBox();
			this.labelMay = new System.Windows.Forms.Label();
			this.checkBoxJunNo = new System.Windows.Forms.CheckBox();
			this.checkBoxJunYes = new System.Windows.Forms.CheckBox();
			this.labelJun = new System.Windows.Forms.Label();
			this.checkBoxJulNo = new System.Windows.Forms.CheckBox();
			this.checkBoxJulYes = new System.Windows.Forms.CheckBox();
			this.labelJul = new System.Windows.Forms.Label();
			this.checkBoxAugNo = new System.Windows.Forms.CheckBox();
			this.checkBoxAugYes = new System.Windows.Forms.CheckBox();
			this.labelAug = new System.Windows.Forms.Label();
			this.checkBoxSepNo = new System.Windows.Forms.CheckBox();
			this.checkBoxSepYes = new System.Windows.Forms.CheckBox();
			this.labelSep = new System.Windows.Forms.Label();
			this.checkBoxOctNo = new System.Windows.Forms.CheckBox();
			this.checkBoxOctYes = new System.Windows.Forms.CheckBox();
			this.labelOct = new System.Windows.Forms.Label();
			this.checkBoxNovNo = new System.Windows.Forms.CheckBox();
			this.checkBoxNovYes = new System.Windows.Forms.CheckBox();
			this.labelNov = new System.Windows.Forms.Label();
			this.checkBoxDecNo = new System.Windows.Forms.CheckBox();
			this.checkBoxDecYes = new System.Windows.Forms.CheckBox();
			this.labelDec = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// checkBoxJanNo
			// 
			this.checkBoxJanNo.AutoSize = true;
			this.checkBoxJanNo.Location = new System.Drawing.Point(109, 8);
			this.checkBoxJanNo.Name = "checkBoxJanNo";
			this.checkBoxJanNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxJanNo.TabIndex = 2;
			this.checkBoxJanNo.Text = "Nej";
			this.checkBoxJanNo.UseVisualStyleBackColor = true;
			this.checkBoxJanNo.CheckedChanged += new System.EventHandler(this.checkBoxJanNo_CheckedChanged);
			// 
			// checkBoxJanYes
			// 
			this.checkBoxJanYes.AutoSize = true;
			this.checkBoxJanYes.Location = new System.Drawing.Point(60, 8);
			this.checkBoxJanYes.Name = "checkBoxJanYes";
			this.checkBoxJanYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxJanYes.TabIndex = 1;
			this.checkBoxJanYes.Text = "Ja";
			this.checkBoxJanYes.UseVisualStyleBackColor = true;
			this.checkBoxJanYes.CheckedChanged += new System.EventHandler(this.checkBoxJanYes_CheckedChanged);
			// 
			// labelJan
			// 
			this.labelJan.AutoSize = true;
			this.labelJan.Location = new System.Drawing.Point(12, 9);
			this.labelJan.Name = "labelJan";
			this.labelJan.Size = new System.Drawing.Size(24, 13);
			this.labelJan.TabIndex = 0;
			this.labelJan.Text = "Jan";
			// 
			// checkBoxFebNo
			// 
			this.checkBoxFebNo.AutoSize = true;
			this.checkBoxFebNo.Location = new System.Drawing.Point(109, 31);
			this.checkBoxFebNo.Name = "checkBoxFebNo";
			this.checkBoxFebNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxFebNo.TabIndex = 5;
			this.checkBoxFebNo.Text = "Nej";
			this.checkBoxFebNo.UseVisualStyleBackColor = true;
			this.checkBoxFebNo.CheckedChanged += new System.EventHandler(this.checkBoxFebNo_CheckedChanged);
			// 
			// checkBoxFebYes
			// 
			this.checkBoxFebYes.AutoSize = true;
			this.checkBoxFebYes.Location = new System.Drawing.Point(60, 31);
			this.checkBoxFebYes.Name = "checkBoxFebYes";
			this.checkBoxFebYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxFebYes.TabIndex = 4;
			this.checkBoxFebYes.Text = "Ja";
			this.checkBoxFebYes.UseVisualStyleBackColor = true;
			this.checkBoxFebYes.CheckedChanged += new System.EventHandler(this.checkBoxFebYes_CheckedChanged);
			// 
			// labelFeb
			// 
			this.labelFeb.AutoSize = true;
			this.labelFeb.Location = new System.Drawing.Point(12, 32);
			this.labelFeb.Name = "labelFeb";
			this.labelFeb.Size = new System.Drawing.Size(25, 13);
			this.labelFeb.TabIndex = 3;
			this.labelFeb.Text = "Feb";
			// 
			// checkBoxMarNo
			// 
			this.checkBoxMarNo.AutoSize = true;
			this.checkBoxMarNo.Location = new System.Drawing.Point(109, 54);
			this.checkBoxMarNo.Name = "checkBoxMarNo";
			this.checkBoxMarNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxMarNo.TabIndex = 8;
			this.checkBoxMarNo.Text = "Nej";
			this.checkBoxMarNo.UseVisualStyleBackColor = true;
			this.checkBoxMarNo.CheckedChanged += new System.EventHandler(this.checkBoxMarNo_CheckedChanged);
			// 
			// checkBoxMarYes
			// 
			this.checkBoxMarYes.AutoSize = true;
			this.checkBoxMarYes.Location = new System.Drawing.Point(60, 54);
			this.checkBoxMarYes.Name = "checkBoxMarYes";
			this.checkBoxMarYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxMarYes.TabIndex = 7;
			this.checkBoxMarYes.Text = "Ja";
			this.checkBoxMarYes.UseVisualStyleBackColor = true;
			this.checkBoxMarYes.CheckedChanged += new System.EventHandler(this.checkBoxMarYes_CheckedChanged);
			// 
			// labelMar
			// 
			this.labelMar.AutoSize = true;
			this.labelMar.Location = new System.Drawing.Point(12, 55);
			this.labelMar.Name = "labelMar";
			this.labelMar.Size = new System.Drawing.Size(25, 13);
			this.labelMar.TabIndex = 6;
			this.labelMar.Text = "Mar";
			// 
			// checkBoxAprNo
			// 
			this.checkBoxAprNo.AutoSize = true;
			this.checkBoxAprNo.Location = new System.Drawing.Point(109, 77);
			this.checkBoxAprNo.Name = "checkBoxAprNo";
			this.checkBoxAprNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxAprNo.TabIndex = 11;
			this.checkBoxAprNo.Text = "Nej";
			this.checkBoxAprNo.UseVisualStyleBackColor = true;
			this.checkBoxAprNo.CheckedChanged += new System.EventHandler(this.checkBoxAprNo_CheckedChanged);
			// 
			// checkBoxAprYes
			// 
			this.checkBoxAprYes.AutoSize = true;
			this.checkBoxAprYes.Location = new System.Drawing.Point(60, 77);
			this.checkBoxAprYes.Name = "checkBoxAprYes";
			this.checkBoxAprYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxAprYes.TabIndex = 10;
			this.checkBoxAprYes.Text = "Ja";
			this.checkBoxAprYes.UseVisualStyleBackColor = true;
			this.checkBoxAprYes.CheckedChanged += new System.EventHandler(this.checkBoxAprYes_CheckedChanged);
			// 
			// labelApr
			// 
			this.labelApr.AutoSize = true;
			this.labelApr.Location = new System.Drawing.Point(12, 78);
			this.labelApr.Name = "labelApr";
			this.labelApr.Size = new System.Drawing.Size(23, 13);
			this.labelApr.TabIndex = 9;
			this.labelApr.Text = "Apr";
			// 
			// checkBoxMayNo
			// 
			this.checkBoxMayNo.AutoSize = true;
			this.checkBoxMayNo.Location = new System.Drawing.Point(109, 100);
			this.checkBoxMayNo.Name = "checkBoxMayNo";
			this.checkBoxMayNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxMayNo.TabIndex = 14;
			this.checkBoxMayNo.Text = "Nej";
			this.checkBoxMayNo.UseVisualStyleBackColor = true;
			this.checkBoxMayNo.CheckedChanged += new System.EventHandler(this.checkBoxMayNo_CheckedChanged);
			// 
			// checkBoxMayYes
			// 
			this.checkBoxMayYes.AutoSize = true;
			this.checkBoxMayYes.Location = new System.Drawing.Point(60, 100);
			this.checkBoxMayYes.Name = "checkBoxMayYes";
			this.checkBoxMayYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxMayYes.TabIndex = 13;
			this.checkBoxMayYes.Text = "Ja";
			this.checkBoxMayYes.UseVisualStyleBackColor = true;
			this.checkBoxMayYes.CheckedChanged += new System.EventHandler(this.checkBoxMayYes_CheckedChanged);
			// 
			// labelMay
			// 
			this.labelMay.AutoSize = true;
			this.labelMay.Location = new System.Drawing.Point(12, 101);
			this.labelMay.Name = "labelMay";
			this.labelMay.Size = new System.Drawing.Size(24, 13);
			this.labelMay.TabIndex = 12;
			this.labelMay.Text = "Maj";
			// 
			// checkBoxJunNo
			// 
			this.checkBoxJunNo.AutoSize = true;
			this.checkBoxJunNo.Location = new System.Drawing.Point(109, 123);
			this.checkBoxJunNo.Name = "checkBoxJunNo";
			this.checkBoxJunNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxJunNo.TabIndex = 17;
			this.checkBoxJunNo.Text = "Nej";
			this.checkBoxJunNo.UseVisualStyleBackColor = true;
			this.checkBoxJunNo.CheckedChanged += new System.EventHandler(this.checkBoxJunNo_CheckedChanged);
			// 
			// checkBoxJunYes
			// 
			this.checkBoxJunYes.AutoSize = true;
			this.checkBoxJunYes.Location = new System.Drawing.Point(60, 123);
			this.checkBoxJunYes.Name = "checkBoxJunYes";
			this.checkBoxJunYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxJunYes.TabIndex = 16;
			this.checkBoxJunYes.Text = "Ja";
			this.checkBoxJunYes.UseVisualStyleBackColor = true;
			this.checkBoxJunYes.CheckedChanged += new System.EventHandler(this.checkBoxJunYes_CheckedChanged);
			// 
			// labelJun
			// 
			this.labelJun.AutoSize = true;
			this.labelJun.Location = new System.Drawing.Point(12, 124);
			this.labelJun.Name = "labelJun";
			this.labelJun.Size = new System.Drawing.Size(24, 13);
			this.labelJun.TabIndex = 15;
			this.labelJun.Text = "Jun";
			// 
			// checkBoxJulNo
			// 
			this.checkBoxJulNo.AutoSize = true;
			this.checkBoxJulNo.Location = new System.Drawing.Point(109, 146);
			this.checkBoxJulNo.Name = "checkBoxJulNo";
			this.checkBoxJulNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxJulNo.TabIndex = 20;
			this.checkBoxJulNo.Text = "Nej";
			this.checkBoxJulNo.UseVisualStyleBackColor = true;
			this.checkBoxJulNo.CheckedChanged += new System.EventHandler(this.checkBoxJulNo_CheckedChanged);
			// 
			// checkBoxJulYes
			// 
			this.checkBoxJulYes.AutoSize = true;
			this.checkBoxJulYes.Location = new System.Drawing.Point(60, 146);
			this.checkBoxJulYes.Name = "checkBoxJulYes";
			this.checkBoxJulYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxJulYes.TabIndex = 19;
			this.checkBoxJulYes.Text = "Ja";
			this.checkBoxJulYes.UseVisualStyleBackColor = true;
			this.checkBoxJulYes.CheckedChanged += new System.EventHandler(this.checkBoxJulYes_CheckedChanged);
			// 
			// labelJul
			// 
			this.labelJul.AutoSize = true;
			this.labelJul.Location = new System.Drawing.Point(12, 147);
			this.labelJul.Name = "labelJul";
			this.labelJul.Size = new System.Drawing.Size(20, 13);
			this.labelJul.TabIndex = 18;
			this.labelJul.Text = "Jul";
			// 
			// checkBoxAugNo
			// 
			this.checkBoxAugNo.AutoSize = true;
			this.checkBoxAugNo.Location = new System.Drawing.Point(109, 169);
			this.checkBoxAugNo.Name = "checkBoxAugNo";
			this.checkBoxAugNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxAugNo.TabIndex = 23;
			this.checkBoxAugNo.Text = "Nej";
			this.checkBoxAugNo.UseVisualStyleBackColor = true;
			this.checkBoxAugNo.CheckedChanged += new System.EventHandler(this.checkBoxAugNo_CheckedChanged);
			// 
			// checkBoxAugYes
			// 
			this.checkBoxAugYes.AutoSize = true;
			this.checkBoxAugYes.Location = new System.Drawing.Point(60, 169);
			this.checkBoxAugYes.Name = "checkBoxAugYes";
			this.checkBoxAugYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxAugYes.TabIndex = 22;
			this.checkBoxAugYes.Text = "Ja";
			this.checkBoxAugYes.UseVisualStyleBackColor = true;
			this.checkBoxAugYes.CheckedChanged += new System.EventHandler(this.checkBoxAugYes_CheckedChanged);
			// 
			// labelAug
			// 
			this.labelAug.AutoSize = true;
			this.labelAug.Location = new System.Drawing.Point(12, 170);
			this.labelAug.Name = "labelAug";
			this.labelAug.Size = new System.Drawing.Size(26, 13);
			this.labelAug.TabIndex = 21;
			this.labelAug.Text = "Aug";
			// 
			// checkBoxSepNo
			// 
			this.checkBoxSepNo.AutoSize = true;
			this.checkBoxSepNo.Location = new System.Drawing.Point(109, 192);
			this.checkBoxSepNo.Name = "checkBoxSepNo";
			this.checkBoxSepNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxSepNo.TabIndex = 26;
			this.checkBoxSepNo.Text = "Nej";
			this.checkBoxSepNo.UseVisualStyleBackColor = true;
			this.checkBoxSepNo.CheckedChanged += new System.EventHandler(this.checkBoxSepNo_CheckedChanged);
			// 
			// checkBoxSepYes
			// 
			this.checkBoxSepYes.AutoSize = true;
			this.checkBoxSepYes.Location = new System.Drawing.Point(60, 192);
			this.checkBoxSepYes.Name = "checkBoxSepYes";
			this.checkBoxSepYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxSepYes.TabIndex = 25;
			this.checkBoxSepYes.Text = "Ja";
			this.checkBoxSepYes.UseVisualStyleBackColor = true;
			this.checkBoxSepYes.CheckedChanged += new System.EventHandler(this.checkBoxSepYes_CheckedChanged);
			// 
			// labelSep
			// 
			this.labelSep.AutoSize = true;
			this.labelSep.Location = new System.Drawing.Point(12, 193);
			this.labelSep.Name = "labelSep";
			this.labelSep.Size = new System.Drawing.Size(26, 13);
			this.labelSep.TabIndex = 24;
			this.labelSep.Text = "Sep";
			// 
			// checkBoxOctNo
			// 
			this.checkBoxOctNo.AutoSize = true;
			this.checkBoxOctNo.Location = new System.Drawing.Point(109, 215);
			this.checkBoxOctNo.Name = "checkBoxOctNo";
			this.checkBoxOctNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxOctNo.TabIndex = 29;
			this.checkBoxOctNo.Text = "Nej";
			this.checkBoxOctNo.UseVisualStyleBackColor = true;
			this.checkBoxOctNo.CheckedChanged += new System.EventHandler(this.checkBoxOctNo_CheckedChanged);
			// 
			// checkBoxOctYes
			// 
			this.checkBoxOctYes.AutoSize = true;
			this.checkBoxOctYes.Location = new System.Drawing.Point(60, 215);
			this.checkBoxOctYes.Name = "checkBoxOctYes";
			this.checkBoxOctYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxOctYes.TabIndex = 28;
			this.checkBoxOctYes.Text = "Ja";
			this.checkBoxOctYes.UseVisualStyleBackColor = true;
			this.checkBoxOctYes.CheckedChanged += new System.EventHandler(this.checkBoxOctYes_CheckedChanged);
			// 
			// labelOct
			// 
			this.labelOct.AutoSize = true;
			this.labelOct.Location = new System.Drawing.Point(12, 216);
			this.labelOct.Name = "labelOct";
			this.labelOct.Size = new System.Drawing.Size(24, 13);
			this.labelOct.TabIndex = 27;
			this.labelOct.Text = "Okt";
			// 
			// checkBoxNovNo
			// 
			this.checkBoxNovNo.AutoSize = true;
			this.checkBoxNovNo.Location = new System.Drawing.Point(109, 238);
			this.checkBoxNovNo.Name = "checkBoxNovNo";
			this.checkBoxNovNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxNovNo.TabIndex = 32;
			this.checkBoxNovNo.Text = "Nej";
			this.checkBoxNovNo.UseVisualStyleBackColor = true;
			this.checkBoxNovNo.CheckedChanged += new System.EventHandler(this.checkBoxNovNo_CheckedChanged);
			// 
			// checkBoxNovYes
			// 
			this.checkBoxNovYes.AutoSize = true;
			this.checkBoxNovYes.Location = new System.Drawing.Point(60, 238);
			this.checkBoxNovYes.Name = "checkBoxNovYes";
			this.checkBoxNovYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxNovYes.TabIndex = 31;
			this.checkBoxNovYes.Text = "Ja";
			this.checkBoxNovYes.UseVisualStyleBackColor = true;
			this.checkBoxNovYes.CheckedChanged += new System.EventHandler(this.checkBoxNovYes_CheckedChanged);
			// 
			// labelNov
			// 
			this.labelNov.AutoSize = true;
			this.labelNov.Location = new System.Drawing.Point(12, 239);
			this.labelNov.Name = "labelNov";
			this.labelNov.Size = new System.Drawing.Size(27, 13);
			this.labelNov.TabIndex = 30;
			this.labelNov.Text = "Nov";
			// 
			// checkBoxDecNo
			// 
			this.checkBoxDecNo.AutoSize = true;
			this.checkBoxDecNo.Location = new System.Drawing.Point(109, 261);
			this.checkBoxDecNo.Name = "checkBoxDecNo";
			this.checkBoxDecNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxDecNo.TabIndex = 35;
			this.checkBoxDecNo.Text = "Nej";
			this.checkBoxDecNo.UseVisualStyleBackColor = true;
			this.checkBoxDecNo.CheckedChanged += new System.EventHandler(this.checkBoxDecNo_CheckedChanged);
			// 
			// checkBoxDecYes
			// 
			this.checkBoxDecYes.AutoSize = true;
			this.checkBoxDecYes.Location = new System.Drawing.Point(60, 261);
			this.checkBoxDecYes.Name = "checkBoxDecYes";
			this.checkBoxDecYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxDecYes.TabIndex = 34;
			this.checkBoxDecYes.Text = "Ja";
			this.checkBoxDecYes.UseVisualStyleBackColor = true;
			this.checkBoxDecYes.CheckedChanged += new System.EventHandler(this.checkBoxDecYes_CheckedChanged);
			// 
			// labelDec
			// 
			this.labelDec.AutoSize = true;
			this.labelDec.Location = new System.Drawing.Point(12, 262);
			this.labelDec.Name = "labelDec";
			this.labelDec.Size = new System.Drawing.Size(27, 13);
			this.labelDec.TabIndex = 33;
			this.labelDec.Text = "Dec";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(14, 325);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 37;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(95, 325);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 38;
			this.buttonCancel.Text = "Avbryt";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonClear
			// 
			this.buttonClear.Location = new System.Drawing.Point(14, 296);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(75, 23);
			this.buttonClear.TabIndex = 36;
			this.buttonClear.Text = "Rensa";
			this.buttonClear.UseVisualStyleBackColor = true;
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// SearchMonth
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(182, 360);
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBoxDecNo);
			this.Controls.Add(this.checkBoxDecYes);
			this.Controls.Add(this.labelDec);
			this.Controls.Add(this.checkBoxNovNo);
			this.Controls.Add(this.checkBoxNovYes);
			this.Controls.Add(this.labelNov);
			this.Controls.Add(this.checkBoxOctNo);
			this.Controls.Add(this.checkBoxOctYes);
			this.Controls.Add(this.labelOct);
			this.Controls.Add(this.checkBoxSepNo);
			this.Controls.Add(this.checkBoxSepYes);
			this.Controls.Add(this.labelSep);
			this.Controls.Add(this.checkBoxAugNo);
			this.Controls.Add(this.checkBoxAugYes);
			this.Controls.Add(this.labelAug);
			this.Controls.Add(this.checkBoxJulNo);
			this.Controls.Add(this.checkBoxJulYes);
			this.Controls.Add(this.labelJul);
			this.Controls.Add(this.checkBoxJunNo);
			this.Controls.Add(this.checkBoxJunYes);
			this.Controls.Add(this.labelJun);
			this.Controls.Add(this.checkBoxMayNo);
			this.Controls.Add(this.checkBoxMayYes);
			this.Controls.Add(this.labelMay);
			this.Controls.Add(this.checkBoxAprNo);
			this.Controls.Add(this.checkBoxAprYes);
			this.Controls.Add(this.labelApr);
			this.Controls.Add(this.checkBoxMarNo);
			this.Controls.Add(this.checkBoxMarYes);
			this.Controls.Add(this.labelMar);
			this.Controls.Add(this.checkBoxFebNo);
			this.Controls.Add(this.checkBoxFebYes);
			this.Controls.Add(this.labelFeb);
			this.Controls.Add(this.checkBoxJanNo);
			this.Controls.Add(this.checkBoxJanYes);
			this.Controls.Add(this.labelJan);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(198, 398);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(198, 398);
			this.Name = "SearchMonth";
			this.ShowIcon = false;
			this.Text = "Månader";
			this.Activated += new System.EventHandler(this.SearchMonth_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchMonth_FormClosing);
			this.Load += new System.EventHandler(this.SearchMonth_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
