/*
 * Drives the editor end to end: each test gets a new shown form and its own temporary folder,
 * writes the Level text to disk, and opens it through OpenFile. It then selects or moves markers
 * with simulated mouse calls, edits the side controls, saves, and reads the XML back. At maps a
 * stored fraction to the canvas pixel, so Press(At(...)) with a position from Level picks that
 * marker. Parallel runs are turned off for the whole assembly.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LevelEd.Tests {
	// Each test drives a TMainForm as Program starts it; the mouse reaches the canvas through its
	// own On* handlers, and the file dialogs are left out by calling OpenFile and SaveFile.
	public class TMainFormTests : IDisposable {
		/// <summary>
		/// Five markers in a fixed order: a ramp at 0.25 with an unknown foo attribute, an ENEMY
		/// with radius 60 at the centre, a STAR at 0.75, a TEXT at 0.5,0.25 whose text and kept
		/// attributes hold XML escapes, and a NOPE type. The root also carries an unknown music
		/// attribute, and tests index the saved markers by this order.
		/// </summary>
		private const string Level = "<level name=\"First\" music=\"m&amp;1\">"
			+ "<marker type=\"PLATFORM_RAMP_REL\" pos=\"0.25,0.25\" height0=\"-3\" height1=\"4\" angle=\"30\" foo=\"bar\"/>"
			+ "<marker type=\"ENEMY\" pos=\"0.5,0.5\" radius=\"60\"/>"
			+ "<marker type=\"STAR\" pos=\"0.75,0.75\" height0=\"2\"/>"
			+ "<marker type=\"TEXT\" pos=\"0.5,0.25\" text=\"Press &quot;A&quot; &amp; &lt;go&gt;\" kept=\"a&amp;b\"/>"
			+ "<marker type=\"NOPE\" pos=\"0.1,0.1\"/>"
			+ "</level>";
		/// <summary>
		/// xUnit builds a new class instance for each test, so every test has its own folder and
		/// form.
		/// </summary>
		private readonly string Folder = Path.Combine(Path.GetTempPath(),Path.GetRandomFileName());
		private readonly TMainForm Form = new TMainForm();
		private readonly TLevelScreen Screen;

		public TMainFormTests() {
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			Directory.CreateDirectory(Folder);
			Form.Show();
			// Lets pending window messages run before the canvas is looked up and clicked.
			Application.DoEvents();
			Screen = Find<TLevelScreen>("LevelScreen");
		}

		public void Dispose() {
			// With the flag cleared, ConfirmDiscard cannot open a message box while the form is
			// disposed.
			Form.SetModified(false);
			Form.Dispose();
			Directory.Delete(Folder,true);
		}

		private T Find<T>(string Name) where T : Control {
			// Searches nested controls too; a missing name fails with an index error rather than
			// returning null.
			return (T)Form.Controls.Find(Name,true)[0];
		}

		private void Click(string Menu) {
			((ToolStripMenuItem)Form.MainMenuStrip.Items["FileMenu"]).DropDownItems[Menu].PerformClick();
		}

		private string Write(string Xml) {
			string Filename = Path.Combine(Folder,"level.xml");
			File.WriteAllText(Filename,Xml);
			return Filename;
		}

		private XmlElement SaveAndRead() {
			// Saving to saved.xml leaves level.xml untouched, but SaveFile also makes saved.xml
			// the current file.
			string Filename = Path.Combine(Folder,"saved.xml");
			Form.SaveFile(Filename);
			XmlDocument Document = new XmlDocument();
			Document.Load(Filename);
			return Document.DocumentElement;
		}

		/// <summary>
		/// For a 500 pixel wide canvas, an X of 0.25 gives pixel 125.
		/// </summary>
		private Point At(float X,float Y) {
			// The same rounding that TMarker.CreateMarker uses for a stored position.
			return new Point((int)(Screen.Width*X),(int)(Screen.Height*Y));
		}

		private void Mouse(string Handler,Point Location,MouseButtons Button) {
			// OnMouseDown and the other handlers are protected on Control; invoking them by
			// reflection still dispatches to the canvas's overrides, with one click and no wheel
			// delta.
			typeof(Control).GetMethod(Handler,BindingFlags.NonPublic|BindingFlags.Instance)
				.Invoke(Screen,new object[] { new MouseEventArgs(Button,1,Location.X,Location.Y,0) });
		}

		private void Press(Point Location) {
			// Down and up at one point with no move between them selects a marker without dragging
			// it.
			Mouse("OnMouseDown",Location,MouseButtons.Left);
			Mouse("OnMouseUp",Location,MouseButtons.Left);
		}

		[Fact]
		public void WindowStartsWithTheCanvasAndDefaults() {
			Assert.Equal("Level Editor",Form.Text);
			Assert.Same(Form,Screen.Parent);
			// The canvas keeps the size a freshly built TLevelScreen has, so placing it on the
			// form did not resize it.
			Assert.Equal(new TLevelScreen().Size,Screen.Size);
			Assert.Equal(1m,Find<NumericUpDown>("Height0Box").Value);
			Assert.Equal(2m,Find<NumericUpDown>("Height1Box").Value);
			Assert.Equal("10",Find<TextBox>("RadiusBox").Text);
		}

		[Fact]
		public void OpenTakesTheRootElementAfterADeclarationAndAComment() {
			Assert.True(Form.OpenFile(Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><!-- made by hand -->"+Level)));
			Assert.Equal("First",Find<TextBox>("LevelNameBox").Text);
			Press(At(0.5f,0.5f));
			// Pressing the centre selects the ENEMY, and Set copies its radius of 60 into
			// RadiusBox.
			Assert.Equal(TMarker.TType.ENEMY,Find<ComboBox>("TypeBox").SelectedItem);
			Assert.Equal("60",Find<TextBox>("RadiusBox").Text);
		}

		[Fact]
		public void SaveWritesTheLevelBackWithWhatItCouldNotRead() {
			Form.OpenFile(Write(Level));
			XmlElement Root = SaveAndRead();
			Assert.Equal("First",Root.GetAttribute("name"));
			// Attribute values come back unescaped, so m&amp;1 in the file reads as m&1.
			Assert.Equal("m&1",Root.GetAttribute("music"));
			XmlNodeList Markers = Root.SelectNodes("marker");
			Assert.Equal(5,Markers.Count);
			Assert.Equal("-3",((XmlElement)Markers[0]).GetAttribute("height0"));
			Assert.Equal("bar",((XmlElement)Markers[0]).GetAttribute("foo"));
			// The NOPE marker matches no TType, yet it is still written back, so the count stays
			// at five.
			Assert.Equal("NOPE",((XmlElement)Markers[4]).GetAttribute("type"));
		}

		[Fact]
		public void EscapedTextKeptValuesAndPositionsSurviveSaveAndOpen() {
			// A decimal comma in the user's culture changes neither how the file is read nor written.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			Form.OpenFile(Write(Level));
			Press(At(0.5f,0.5f));
			// Typed with a decimal comma, which the de-DE culture parses as 2.5 for the selected
			// ENEMY.
			Find<TextBox>("RadiusBox").Text = "2,5";
			SaveAndRead();
			// Reopening the saved copy and then saving again proves the values pass through a full
			// read and write.
			Assert.True(Form.OpenFile(Path.Combine(Folder,"saved.xml")));
			Press(At(0.25f,0.25f));
			Assert.Equal(TMarker.TType.PLATFORM_RAMP_REL,Find<ComboBox>("TypeBox").SelectedItem);
			XmlElement Root = SaveAndRead();
			Assert.Equal("2.5",((XmlElement)Root.SelectSingleNode("marker[@type='ENEMY']")).GetAttribute("radius"));
			XmlElement Text = (XmlElement)Root.SelectSingleNode("marker[@type='TEXT']");
			Assert.Equal("Press \"A\" & <go>",Text.GetAttribute("text"));
			Assert.Equal("a&b",Text.GetAttribute("kept"));
		}

		[Fact]
		public void NewEmptiesTheLevel() {
			Form.OpenFile(Write(Level));
			Click("NewItem");
			Assert.Equal("",Find<TextBox>("LevelNameBox").Text);
			Assert.Empty(SaveAndRead().SelectNodes("marker"));
		}

		[Fact]
		public void AddPlacesAMarkerFromTheControlsAtTheCentre() {
			Find<ComboBox>("TypeBox").SelectedItem = TMarker.TType.STAR;
			// Only the type and Height0 are set; the other controls keep their designer defaults.
			Find<NumericUpDown>("Height0Box").Value = 7;
			Find<Button>("AddButton").PerformClick();
			XmlElement Marker = (XmlElement)SaveAndRead().SelectSingleNode("marker");
			Assert.Equal("STAR",Marker.GetAttribute("type"));
			Assert.Equal("7",Marker.GetAttribute("height0"));
			// A press at the centre finds the new marker, which shows that Add placed it there.
			Press(At(0.5f,0.5f));
			Assert.Equal(TMarker.TType.STAR,Find<ComboBox>("TypeBox").SelectedItem);
		}

		[Fact]
		public void ClickingAMarkerShowsItWithoutMarkingTheLevel() {
			Form.OpenFile(Write(Level));
			Press(At(0.25f,0.25f));
			Assert.Equal(TMarker.TType.PLATFORM_RAMP_REL,Find<ComboBox>("TypeBox").SelectedItem);
			Assert.Equal(-3m,Find<NumericUpDown>("Height0Box").Value);
			Assert.Equal(4m,Find<NumericUpDown>("Height1Box").Value);
			Assert.Equal(30m,Find<NumericUpDown>("AngleBox").Value);
			// Loading the marker into the controls raises their change handlers but leaves the
			// title unmarked.
			Assert.Equal("Level Editor",Form.Text);
		}

		[Fact]
		public void ControlsEditTheSelectedMarker() {
			Form.OpenFile(Write(Level));
			Press(At(0.25f,0.25f));
			Find<NumericUpDown>("Height0Box").Value = 5;
			Find<NumericUpDown>("Height1Box").Value = -6;
			Find<NumericUpDown>("AngleBox").Value = 90;
			Press(At(0.5f,0.5f));
			Find<TextBox>("RadiusBox").Text = "2.5";
			Press(At(0.75f,0.75f));
			// A STAR read from a file has no text until one is typed.
			Find<TextBox>("MarkerTextBox").Text = "Hi";
			// Selecting another marker and then coming back reloads the STAR, which shows the
			// typed text was stored on it.
			Press(At(0.5f,0.5f));
			Press(At(0.75f,0.75f));
			Assert.Equal("Hi",Find<TextBox>("MarkerTextBox").Text);
			// Changing the type applies to the selected STAR, the third saved marker.
			Find<ComboBox>("TypeBox").SelectedItem = TMarker.TType.TEXT;
			XmlNodeList Markers = SaveAndRead().SelectNodes("marker");
			Assert.Equal("5",((XmlElement)Markers[0]).GetAttribute("height0"));
			Assert.Equal("-6",((XmlElement)Markers[0]).GetAttribute("height1"));
			Assert.Equal("90",((XmlElement)Markers[0]).GetAttribute("angle"));
			Assert.Equal("2.5",((XmlElement)Markers[1]).GetAttribute("radius"));
			Assert.Equal("TEXT",((XmlElement)Markers[2]).GetAttribute("type"));
			Assert.Equal("Hi",((XmlElement)Markers[2]).GetAttribute("text"));
		}

		[Fact]
		public void DraggingMovesAMarkerAndDroppingItOffTheCanvasDeletesIt() {
			Form.OpenFile(Write(Level));
			Mouse("OnMouseDown",At(0.5f,0.5f),MouseButtons.Left);
			Mouse("OnMouseMove",At(0.5f,0.6f),MouseButtons.Left);
			Mouse("OnMouseUp",At(0.5f,0.6f),MouseButtons.Left);
			Mouse("OnMouseDown",At(0.75f,0.75f),MouseButtons.Left);
			// Dropped at a negative X, outside the canvas, the STAR is removed, leaving four
			// markers with the TEXT moved up to index 2.
			Mouse("OnMouseMove",new Point(-20,10),MouseButtons.Left);
			Mouse("OnMouseUp",new Point(-20,10),MouseButtons.Left);
			XmlNodeList Markers = SaveAndRead().SelectNodes("marker");
			Assert.Equal(4,Markers.Count);
			Assert.Equal("ENEMY",((XmlElement)Markers[1]).GetAttribute("type"));
			Assert.StartsWith("0.5",((XmlElement)Markers[1]).GetAttribute("pos").Split(',')[1]);
			Assert.Equal("TEXT",((XmlElement)Markers[2]).GetAttribute("type"));
		}

		[Fact]
		public void CanvasDrawsTheEnemyRadiusAndTheSelection() {
			Form.OpenFile(Write(Level));
			Press(At(0.5f,0.5f));
			using (Bitmap Image = new Bitmap(Screen.Width,Screen.Height)) {
				Screen.DrawToBitmap(Image,new Rectangle(Point.Empty,Screen.Size));
				Point Centre = At(0.5f,0.5f);
				// Radius 60 draws a violet circle 50 pixels from the centre.
				Color Ring = Image.GetPixel(Centre.X+50,Centre.Y);
				Assert.True(Ring.G<Ring.R && Ring.G<Ring.B,"no violet ring: "+Ring);
				// Thirty pixels from the centre, inside the ring, the canvas is plain white.
				Assert.Equal(Color.White.ToArgb(),Image.GetPixel(Centre.X+30,Centre.Y).ToArgb());
				Assert.Equal(Color.Red.ToArgb(),Image.GetPixel(2,2).ToArgb());
			}
		}

		[Fact]
		public void TheTitleMarksUnsavedChangesOnlyUntilSaved() {
			Form.OpenFile(Write(Level));
			Press(At(0.25f,0.25f));
			// -3 is the ramp's loaded value, so the NumericUpDown raises no change and the title
			// stays unmarked.
			Find<NumericUpDown>("Height0Box").Value = -3;
			Assert.Equal("Level Editor",Form.Text);
			Find<NumericUpDown>("Height0Box").Value = 8;
			Assert.Equal("Level Editor *",Form.Text);
			// Save goes to level.xml because OpenFile made it the current file, and saving clears
			// the mark.
			Click("SaveItem");
			Assert.Equal("Level Editor",Form.Text);
			Assert.Contains("height0=\"8\"",File.ReadAllText(Path.Combine(Folder,"level.xml")));
		}
	}
}
