namespace LevelEd {
	partial class TMainForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.MainMenu = new System.Windows.Forms.MenuStrip();
			this.FileMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.NewItem = new System.Windows.Forms.ToolStripMenuItem();
			this.OpenItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SaveItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SaveAsItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FileSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.ExitItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LevelScreen = new LevelEd.TLevelScreen();
			this.LevelNameLabel = new System.Windows.Forms.Label();
			this.LevelNameBox = new System.Windows.Forms.TextBox();
			this.TypeLabel = new System.Windows.Forms.Label();
			this.TypeBox = new System.Windows.Forms.ComboBox();
			this.Height0Label = new System.Windows.Forms.Label();
			this.Height0Box = new System.Windows.Forms.NumericUpDown();
			this.Height1Label = new System.Windows.Forms.Label();
			this.Height1Box = new System.Windows.Forms.NumericUpDown();
			this.AngleLabel = new System.Windows.Forms.Label();
			this.AngleBox = new System.Windows.Forms.NumericUpDown();
			this.RadiusLabel = new System.Windows.Forms.Label();
			this.RadiusBox = new System.Windows.Forms.TextBox();
			this.MarkerTextLabel = new System.Windows.Forms.Label();
			this.MarkerTextBox = new System.Windows.Forms.TextBox();
			this.AddButton = new System.Windows.Forms.Button();
			this.MainMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Height0Box)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Height1Box)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AngleBox)).BeginInit();
			this.SuspendLayout();
			//
			// MainMenu
			//
			this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.FileMenu});
			this.MainMenu.Location = new System.Drawing.Point(0, 0);
			this.MainMenu.Name = "MainMenu";
			this.MainMenu.Size = new System.Drawing.Size(780, 24);
			//
			// FileMenu
			//
			this.FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.NewItem,
			this.OpenItem,
			this.SaveItem,
			this.SaveAsItem,
			this.FileSeparator,
			this.ExitItem});
			this.FileMenu.Name = "FileMenu";
			this.FileMenu.Text = "&File";
			//
			// NewItem
			//
			this.NewItem.Name = "NewItem";
			this.NewItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
			this.NewItem.Text = "&New";
			this.NewItem.Click += new System.EventHandler(this.NewClicked);
			//
			// OpenItem
			//
			this.OpenItem.Name = "OpenItem";
			this.OpenItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
			this.OpenItem.Text = "&Open...";
			this.OpenItem.Click += new System.EventHandler(this.OpenClicked);
			//
			// SaveItem
			//
			this.SaveItem.Name = "SaveItem";
			this.SaveItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
			this.SaveItem.Text = "&Save";
			this.SaveItem.Click += new System.EventHandler(this.SaveClicked);
			//
			// SaveAsItem
			//
			this.SaveAsItem.Name = "SaveAsItem";
			this.SaveAsItem.Text = "Save &As...";
			this.SaveAsItem.Click += new System.EventHandler(this.SaveAsClicked);
			//
			// ExitItem
			//
			this.ExitItem.Name = "ExitItem";
			this.ExitItem.Text = "E&xit";
			this.ExitItem.Click += new System.EventHandler(this.ExitClicked);
			//
			// LevelScreen
			//
			this.LevelScreen.Location = new System.Drawing.Point(8, 32);
			this.LevelScreen.Name = "LevelScreen";
			//
			// LevelNameLabel
			//
			this.LevelNameLabel.AutoSize = true;
			this.LevelNameLabel.Location = new System.Drawing.Point(520, 35);
			this.LevelNameLabel.Name = "LevelNameLabel";
			this.LevelNameLabel.Text = "Level name";
			//
			// LevelNameBox
			//
			this.LevelNameBox.Location = new System.Drawing.Point(600, 32);
			this.LevelNameBox.Name = "LevelNameBox";
			this.LevelNameBox.Size = new System.Drawing.Size(170, 20);
			//
			// TypeLabel
			//
			this.TypeLabel.AutoSize = true;
			this.TypeLabel.Location = new System.Drawing.Point(520, 75);
			this.TypeLabel.Name = "TypeLabel";
			this.TypeLabel.Text = "Type";
			//
			// TypeBox
			//
			this.TypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TypeBox.Location = new System.Drawing.Point(600, 72);
			this.TypeBox.Name = "TypeBox";
			this.TypeBox.Size = new System.Drawing.Size(170, 21);
			this.TypeBox.SelectedIndexChanged += new System.EventHandler(this.TypeChanged);
			//
			// Height0Label
			//
			this.Height0Label.AutoSize = true;
			this.Height0Label.Location = new System.Drawing.Point(520, 105);
			this.Height0Label.Name = "Height0Label";
			this.Height0Label.Text = "Height0";
			//
			// Height0Box
			//
			this.Height0Box.Location = new System.Drawing.Point(600, 102);
			this.Height0Box.Maximum = new decimal(int.MaxValue);
			this.Height0Box.Minimum = new decimal(int.MinValue);
			this.Height0Box.Name = "Height0Box";
			this.Height0Box.Size = new System.Drawing.Size(170, 20);
			this.Height0Box.Value = new decimal(1);
			this.Height0Box.ValueChanged += new System.EventHandler(this.Height0Changed);
			//
			// Height1Label
			//
			this.Height1Label.AutoSize = true;
			this.Height1Label.Location = new System.Drawing.Point(520, 135);
			this.Height1Label.Name = "Height1Label";
			this.Height1Label.Text = "Height1";
			//
			// Height1Box
			//
			this.Height1Box.Location = new System.Drawing.Point(600, 132);
			this.Height1Box.Maximum = new decimal(int.MaxValue);
			this.Height1Box.Minimum = new decimal(int.MinValue);
			this.Height1Box.Name = "Height1Box";
			this.Height1Box.Size = new System.Drawing.Size(170, 20);
			this.Height1Box.Value = new decimal(2);
			this.Height1Box.ValueChanged += new System.EventHandler(this.Height1Changed);
			//
			// AngleLabel
			//
			this.AngleLabel.AutoSize = true;
			this.AngleLabel.Location = new System.Drawing.Point(520, 165);
			this.AngleLabel.Name = "AngleLabel";
			this.AngleLabel.Text = "Angle";
			//
			// AngleBox
			//
			this.AngleBox.Location = new System.Drawing.Point(600, 162);
			this.AngleBox.Maximum = new decimal(int.MaxValue);
			this.AngleBox.Minimum = new decimal(int.MinValue);
			this.AngleBox.Name = "AngleBox";
			this.AngleBox.Size = new System.Drawing.Size(170, 20);
			this.AngleBox.ValueChanged += new System.EventHandler(this.AngleChanged);
			//
			// RadiusLabel
			//
			this.RadiusLabel.AutoSize = true;
			this.RadiusLabel.Location = new System.Drawing.Point(520, 195);
			this.RadiusLabel.Name = "RadiusLabel";
			this.RadiusLabel.Text = "Radius";
			//
			// RadiusBox
			//
			this.RadiusBox.Location = new System.Drawing.Point(600, 192);
			this.RadiusBox.Name = "RadiusBox";
			this.RadiusBox.Size = new System.Drawing.Size(170, 20);
			this.RadiusBox.Text = "10";
			this.RadiusBox.TextChanged += new System.EventHandler(this.RadiusChanged);
			//
			// MarkerTextLabel
			//
			this.MarkerTextLabel.AutoSize = true;
			this.MarkerTextLabel.Location = new System.Drawing.Point(520, 225);
			this.MarkerTextLabel.Name = "MarkerTextLabel";
			this.MarkerTextLabel.Text = "Text";
			//
			// MarkerTextBox
			//
			this.MarkerTextBox.Location = new System.Drawing.Point(600, 222);
			this.MarkerTextBox.Name = "MarkerTextBox";
			this.MarkerTextBox.Size = new System.Drawing.Size(170, 20);
			this.MarkerTextBox.TextChanged += new System.EventHandler(this.MarkerTextChanged);
			//
			// AddButton
			//
			this.AddButton.Location = new System.Drawing.Point(600, 255);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(170, 25);
			this.AddButton.Text = "Add marker";
			this.AddButton.Click += new System.EventHandler(this.AddClicked);
			//
			// TMainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(780, 640);
			this.Controls.Add(this.LevelScreen);
			this.Controls.Add(this.LevelNameLabel);
			this.Controls.Add(this.LevelNameBox);
			this.Controls.Add(this.TypeLabel);
			this.Controls.Add(this.TypeBox);
			this.Controls.Add(this.Height0Label);
			this.Controls.Add(this.Height0Box);
			this.Controls.Add(this.Height1Label);
			this.Controls.Add(this.Height1Box);
			this.Controls.Add(this.AngleLabel);
			this.Controls.Add(this.AngleBox);
			this.Controls.Add(this.RadiusLabel);
			this.Controls.Add(this.RadiusBox);
			this.Controls.Add(this.MarkerTextLabel);
			this.Controls.Add(this.MarkerTextBox);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.MainMenu);
			this.MainMenuStrip = this.MainMenu;
			this.Name = "TMainForm";
			this.Text = "Level Editor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormClosingAsked);
			this.MainMenu.ResumeLayout(false);
			this.MainMenu.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Height0Box)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Height1Box)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AngleBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.MenuStrip MainMenu;
		private System.Windows.Forms.ToolStripMenuItem FileMenu;
		private System.Windows.Forms.ToolStripMenuItem NewItem;
		private System.Windows.Forms.ToolStripMenuItem OpenItem;
		private System.Windows.Forms.ToolStripMenuItem SaveItem;
		private System.Windows.Forms.ToolStripMenuItem SaveAsItem;
		private System.Windows.Forms.ToolStripSeparator FileSeparator;
		private System.Windows.Forms.ToolStripMenuItem ExitItem;
		private TLevelScreen LevelScreen;
		private System.Windows.Forms.Label LevelNameLabel;
		private System.Windows.Forms.TextBox LevelNameBox;
		private System.Windows.Forms.Label TypeLabel;
		private System.Windows.Forms.ComboBox TypeBox;
		private System.Windows.Forms.Label Height0Label;
		private System.Windows.Forms.NumericUpDown Height0Box;
		private System.Windows.Forms.Label Height1Label;
		private System.Windows.Forms.NumericUpDown Height1Box;
		private System.Windows.Forms.Label AngleLabel;
		private System.Windows.Forms.NumericUpDown AngleBox;
		private System.Windows.Forms.Label RadiusLabel;
		private System.Windows.Forms.TextBox RadiusBox;
		private System.Windows.Forms.Label MarkerTextLabel;
		private System.Windows.Forms.TextBox MarkerTextBox;
		private System.Windows.Forms.Button AddButton;
	}
}
