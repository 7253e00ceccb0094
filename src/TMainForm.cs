/*
 * Hosts the level canvas beside a column of marker controls, and keeps a current file name and an
 * unsaved-changes flag for it. File menu handlers call ConfirmDiscard before replacing the level,
 * then reach the canvas through OpenFile and SaveFile, which reset the flag and the title. Set
 * copies a marker into the controls, and each control's change handler forwards its value to the
 * canvas, so the same controls both show and edit one marker.
 */
using System;
using System.Windows.Forms;

namespace LevelEd {
	public partial class TMainForm : Form {
		private const string LevelFilter = "Level files (*.xml)|*.xml|All files (*.*)|*.*";
		private bool Modified = false;
		/// <summary>
		/// Null means the level has no file yet, which sends Save to the Save As dialog.
		/// </summary>
		private string CurrentFile = null;

		public TMainForm() {
			InitializeComponent();
			// Items are the boxed enum values in declaration order, so SelectedItem casts straight
			// back to TMarker.TType in AddClicked and TypeChanged.
			foreach (TMarker.TType MarkerType in Enum.GetValues(typeof(TMarker.TType))) TypeBox.Items.Add(MarkerType);
			TypeBox.SelectedIndex = 0;
		}

		public void SetModified(bool Modified) {
			this.Modified = Modified;
			this.Text = Modified ? "Level Editor *" : "Level Editor";
		}

		/// <summary>
		/// Each assignment that changes a control raises its change handler, which passes the same
		/// value back to the canvas.
		/// </summary>
		public void Set(TMarker Marker) {
			TypeBox.SelectedItem = Marker.Type;
			Height0Box.Value = Marker.Height0;
			Height1Box.Value = Marker.Height1;
			AngleBox.Value = Marker.Angle;
			// The round-trip format writes the float in the current culture, which is the culture
			// float.TryParse reads in RadiusChanged and GetRadius.
			RadiusBox.Text = Marker.Radius.ToString("R");
			MarkerTextBox.Text = Marker.Text;
		}

		public bool OpenFile(string Filename) {
			string Name;
			LevelScreen.Clear();
			bool Opened = LevelScreen.Open(Filename,out Name);
			LevelNameBox.Text = Name;
			// A file that failed to open leaves an empty level that is not tied to any file.
			CurrentFile = Opened ? Filename : null;
			SetModified(false);
			return Opened;
		}

		/// <summary>
		/// CurrentFile and the flag change only after Save returns, so a Save that throws leaves
		/// both as they were.
		/// </summary>
		public void SaveFile(string Filename) {
			LevelScreen.Save(Filename,LevelNameBox.Text);
			CurrentFile = Filename;
			SetModified(false);
		}

		/// <summary>
		/// An unmodified level needs no prompt; otherwise only a Yes answer lets the caller go on.
		/// </summary>
		private bool ConfirmDiscard() {
			return !Modified || MessageBox.Show("Discard the unsaved changes?","Level Editor",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes;
		}

		private void NewClicked(object sender,EventArgs e) {
			if (!ConfirmDiscard()) return;
			LevelScreen.Clear();
			LevelNameBox.Text = string.Empty;
			CurrentFile = null;
			SetModified(false);
		}

		private void OpenClicked(object sender,EventArgs e) {
			if (!ConfirmDiscard()) return;
			using (OpenFileDialog Dialog = new OpenFileDialog()) {
				Dialog.Filter = LevelFilter;
				if (Dialog.ShowDialog(this)==DialogResult.OK) OpenFile(Dialog.FileName);
			}
		}

		private void SaveClicked(object sender,EventArgs e) {
			if (CurrentFile==null) SaveAsClicked(sender,e);
			else SaveFile(CurrentFile);
		}

		private void SaveAsClicked(object sender,EventArgs e) {
			using (SaveFileDialog Dialog = new SaveFileDialog()) {
				Dialog.Filter = LevelFilter;
				Dialog.DefaultExt = "xml";
				if (Dialog.ShowDialog(this)==DialogResult.OK) SaveFile(Dialog.FileName);
			}
		}

		private void ExitClicked(object sender,EventArgs e) {
			this.Close();
		}

		private void FormClosingAsked(object sender,FormClosingEventArgs e) {
			// Cancelling here keeps the window open both for Exit, which calls Close, and for
			// closing from the title bar.
			if (!ConfirmDiscard()) e.Cancel = true;
		}

		private float GetRadius() {
			float Radius;
			// A radius that does not parse keeps the default that TMarker.CreateMarker uses.
			return float.TryParse(RadiusBox.Text,out Radius) ? Radius : 10f;
		}

		private void AddClicked(object sender,EventArgs e) {
			LevelScreen.AddMarker((TMarker.TType)TypeBox.SelectedItem,(int)Height0Box.Value,(int)Height1Box.Value,(int)AngleBox.Value,GetRadius(),MarkerTextBox.Text);
		}

		private void TypeChanged(object sender,EventArgs e) {
			// SelectedItem can be null while no index is chosen.
			if (TypeBox.SelectedItem!=null) LevelScreen.ChangeType((TMarker.TType)TypeBox.SelectedItem);
		}

		private void Height0Changed(object sender,EventArgs e) {
			LevelScreen.ChangeHeight0((int)Height0Box.Value);
		}

		private void Height1Changed(object sender,EventArgs e) {
			LevelScreen.ChangeHeight1((int)Height1Box.Value);
		}

		private void AngleChanged(object sender,EventArgs e) {
			LevelScreen.ChangeAngle((int)AngleBox.Value);
		}

		private void RadiusChanged(object sender,EventArgs e) {
			float Radius;
			// Text that does not parse, such as an empty box while typing, forwards nothing and
			// leaves the marker's radius as it was.
			if (float.TryParse(RadiusBox.Text,out Radius)) LevelScreen.ChangeRadius(Radius);
		}

		private void MarkerTextChanged(object sender,EventArgs e) {
			LevelScreen.ChangeText(MarkerTextBox.Text);
		}
	}
}
