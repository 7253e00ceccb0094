/*
 * A canvas control that holds the level's markers. It loads them from an XML file whose root
 * element is "level" and saves them back to one. It draws them, and the mouse selects, drags and
 * deletes them. Root attributes other than name, and marker elements that CreateMarker rejects,
 * are kept and written back on save. Every edit goes through SetModified, which flags the parent
 * TMainForm and repaints, so the control must sit directly inside that form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace LevelEd {
	public class TLevelScreen : System.Windows.Forms.UserControl {
		/// <summary>
		/// List order is drawing order, so later markers are painted on top and win clicks.
		/// </summary>
		private List<TMarker> Markers = new List<TMarker>();
		/// <summary>
		/// Null when nothing is selected; the Change methods and dragging act only on this marker.
		/// </summary>
		private TMarker SelectedMarker = null;
		/// <summary>
		/// Offset from the marker's position to the press point, so dragging keeps the grab point
		/// under the cursor instead of snapping.
		/// </summary>
		private Point MouseOffset;
		private Dictionary<string,string> ExtraAttributes = new Dictionary<string,string>();
		/// <summary>
		/// Raw outer XML of unrecognised marker elements, written back after the known markers.
		/// </summary>
		private List<string> ExtraMarkers = new List<string>();
		private System.ComponentModel.IContainer components = null;

		public TLevelScreen() {
			InitializeComponent();
		}

		public void Clear() {
			Markers.Clear();
			SelectedMarker = null;
			ExtraAttributes.Clear();
			ExtraMarkers.Clear();
			this.Refresh();
		}

		/// <summary>
		/// Loaded data is added to the current lists rather than replacing them. Only XmlException
		/// is caught, so I/O errors reach the caller. LevelName stays empty when the root has no
		/// name attribute.
		/// </summary>
		public bool Open(string Filename,out string LevelName) {
			LevelName = string.Empty;

			XmlDocument Document = new XmlDocument();
			// A null resolver keeps external resources such as DTDs from being fetched.
			Document.XmlResolver = null;
			try {
				Document.Load(Filename);
			} catch(XmlException ex) {
				MessageBox.Show(ex.Message,"Level Editor",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

			// The root element is taken, so an XML declaration or a comment before it is skipped.
			XmlNode RootNode = Document.DocumentElement;
			if (!RootNode.Name.Equals("level")) {
				MessageBox.Show("Root element name is not \"level\"","Level Editor",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

			foreach (XmlAttribute Attribute in RootNode.Attributes) {
				if (Attribute.Name.Equals("name")) LevelName = Attribute.Value;
				else ExtraAttributes.Add(Attribute.Name,Attribute.Value);
			}

			foreach (XmlNode ChildNode in RootNode.ChildNodes) {
				if (!ChildNode.Name.Equals("marker")) continue;
				// A null result keeps the element as raw XML instead of dropping it.
				TMarker Marker = TMarker.CreateMarker(ChildNode,this.Width,this.Height);
				if (Marker==null) {
					ExtraMarkers.Add(ChildNode.OuterXml);
				} else {
					Markers.Add(Marker);
				}
			}

			this.Refresh();
			return true;
		}

		/// <summary>
		/// The text is parsed with LoadXml before saving, so malformed output throws and nothing is
		/// written.
		/// </summary>
		public void Save(string Filename,string Name) {
			StringBuilder Builder = new StringBuilder();

			Builder.Append("<level name=\""+System.Security.SecurityElement.Escape(Name)+"\"");
			foreach (string Key in ExtraAttributes.Keys) {
				Builder.Append(" "+Key+"=\""+System.Security.SecurityElement.Escape(ExtraAttributes[Key])+"\"");
			}
			Builder.Append(">");

			foreach (TMarker Marker in Markers) {
				Builder.Append(Marker.GetXmlFormat(this.Width,this.Height));
			}

			// Raw markers always follow the known ones, so their order among markers can change on
			// a load and save round trip.
			foreach (string Line in ExtraMarkers) {
				Builder.Append(Line);
			}

			Builder.Append("</level>");

			XmlDocument Document = new XmlDocument();
			Document.LoadXml(Builder.ToString());
			Document.Save(Filename);
		}

		/// <summary>
		/// Each Change method does nothing when no marker is selected or the value is unchanged, so
		/// the modified flag is set only on a real change.
		/// </summary>
		public void ChangeType(TMarker.TType MarkerType) {
			if (!(SelectedMarker==null || SelectedMarker.Type==MarkerType)) {
				SelectedMarker.Type = MarkerType;
				SetModified();
			}
		}
		public void ChangeHeight0(int Height) {
			if (!(SelectedMarker==null || SelectedMarker.Height0==Height)) {
				SelectedMarker.Height0 = Height;
				SetModified();
			}
		}
		public void ChangeHeight1(int Height) {
			if (!(SelectedMarker==null || SelectedMarker.Height1==Height)) {
				SelectedMarker.Height1 = Height;
				SetModified();
			}
		}
		public void ChangeAngle(int Angle) {
			if (!(SelectedMarker==null || SelectedMarker.Angle==Angle)) {
				SelectedMarker.Angle = Angle;
				SetModified();
			}
		}
		public void ChangeRadius(float Radius) {
			if (!(SelectedMarker==null || SelectedMarker.Radius==Radius)) {
				SelectedMarker.Radius = Radius;
				SetModified();
			}
		}
		public void ChangeText(string Text) {
			// Null text counts as empty, so setting "" on a marker without text is not a change.
			if (!(SelectedMarker==null || (SelectedMarker.Text ?? string.Empty).Equals(Text))) {
				SelectedMarker.Text = Text;
				SetModified();
			}
		}

		public void AddMarker(TMarker.TType MarkerType,int Height0,int Height1,int Angle,float Radius,string Text) {
			// The new marker appears at the centre, becomes selected and is drawn on top.
			SelectedMarker = new TMarker(MarkerType,new Point(this.Width/2,this.Height/2),Height0,Height1,Angle,Radius,Text);
			Markers.Add(SelectedMarker);
			SetModified();
		}

		private void SetModified() {
			((TMainForm)this.Parent).SetModified(true);
			this.Refresh();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			// Red circles of radius 14 centred on the four corners and at a quarter of the width
			// on the top edge.
			e.Graphics.FillEllipse(Brushes.Red,-14,-14,28,28);
			e.Graphics.FillEllipse(Brushes.Red,this.Width-1-14,-14,28,28);
			e.Graphics.FillEllipse(Brushes.Red,-14,this.Height-1-14,28,28);
			e.Graphics.FillEllipse(Brushes.Red,this.Width-1-14,this.Height-1-14,28,28);
			e.Graphics.FillEllipse(Brushes.Red,this.Width/4-14,-14,28,28);

			using (Font FontObj = new Font("Courier New",12f)) {
				foreach (TMarker Marker in Markers) {
					Rectangle Rect = Marker.GetRect(e.Graphics,FontObj);
					if (TMarker.GetIsAttributeValid(Marker.Type,TMarker.TAttribute.ANGLE)) {
						PointF LinePos = new PointF();
						// Degrees become radians, and Y is negated because screen Y grows
						// downward: at 90° the line points straight up, about 26.7 px on each side
						// of the centre, with a dot at the far end.
						float Angle = (float)(Marker.Angle*Math.PI/180f);
						LinePos.X = (float)(Math.Cos(Angle)*(32.0*1000.0/1200.0));
						LinePos.Y = (float)(-Math.Sin(Angle)*(32.0*1000.0/1200.0));
						PointF StartPos = new PointF(-LinePos.X,-LinePos.Y);
						StartPos.X += Marker.Pos.X;
						StartPos.Y += Marker.Pos.Y;
						LinePos.X += Marker.Pos.X;
						LinePos.Y += Marker.Pos.Y;
						e.Graphics.DrawLine(Pens.Black,StartPos,LinePos);
						e.Graphics.FillEllipse(Brushes.DarkBlue,LinePos.X-3f,LinePos.Y-3f,6f,6f);
					} else if (TMarker.GetIsAttributeValid(Marker.Type,TMarker.TAttribute.TEXT)) {
						e.Graphics.DrawRectangle(Pens.Black,Marker.X-125f*1000f/1200f,Marker.Pos.Y,250f*1000f/1200f,200f*1000f/1200f);
					}

					// The label box is filled after the line, so it covers the line's middle.
					e.Graphics.FillRectangle(Brushes.White,Rect);
					Pen RectPen = (Marker==SelectedMarker) ? Pens.Blue : Pens.Black;
					e.Graphics.DrawRectangle(RectPen,Rect);

					e.Graphics.DrawString(Marker.GetDisplayString(),FontObj,Brushes.Black,Rect);

					if (TMarker.GetIsAttributeValid(Marker.Type,TMarker.TAttribute.RADIUS)) {
						// For example, a radius of 60 gives a half size of 50 and a circle 100 px
						// across.
						float HalfSize = Marker.Radius*(1000f/1200f);
						float Size = HalfSize*2f;
						RectangleF EllipseBounds = new RectangleF(Marker.X-HalfSize,Marker.Y-HalfSize,Size,Size);
						e.Graphics.DrawEllipse(Pens.Violet,EllipseBounds);
					}
				}
			}
		}

		private void MousePressed(object sender,MouseEventArgs e) {
			// Searches topmost first; a click on empty space clears the selection without
			// notifying the form.
			for (int i=Markers.Count-1;i>=0;i--) {
				if (Markers[i].GetIsInRect(e.Location)) {
					// For example, a marker at (100,100) pressed at (110,95) gives offset (10,-5);
					// moving to (200,200) then puts it at (190,205).
					MouseOffset.X = e.Location.X-Markers[i].X;
					MouseOffset.Y = e.Location.Y-Markers[i].Y;
					SelectedMarker = Markers[i];
					((TMainForm)this.Parent).Set(SelectedMarker);
					this.Refresh();
					return;
				}
			}
			SelectedMarker = null;
			this.Refresh();
		}

		private void MouseMoved(object sender,MouseEventArgs e) {
			if (e.Button==MouseButtons.Left && SelectedMarker!=null) {
				SelectedMarker.X = e.Location.X-MouseOffset.X;
				SelectedMarker.Y = e.Location.Y-MouseOffset.Y;
				SetModified();
			}
		}

		/// <summary>
		/// A marker released outside the control's bounds is deleted; positions on an edge count as
		/// inside.
		/// </summary>
		private void MouseReleased(object sender,MouseEventArgs e) {
			if (SelectedMarker!=null) {
				if (SelectedMarker.X<0 || SelectedMarker.X>this.Width ||
					SelectedMarker.Y<0 || SelectedMarker.Y>this.Height) {
					Markers.Remove(SelectedMarker);
					SelectedMarker = null;
					this.Refresh();
				}
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			//
			// TLevelScreen
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DoubleBuffered = true;
			this.Name = "TLevelScreen";
			this.Size = new System.Drawing.Size(500, 600);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MousePressed);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseMoved);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseReleased);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
