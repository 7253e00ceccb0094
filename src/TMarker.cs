/*
 * TMarker is one marker on a level-editor canvas: its kind, pixel position and kind-dependent
 * values. CreateMarker builds a marker from an XML node, turning the fractional pos into pixels by
 * multiplying by the canvas size and keeping any attributes it does not consume, and GetXmlFormat
 * divides by the size to write the marker back along with those kept attributes.
 * GetIsAttributeValid decides which values each type carries, in both directions. For drawing and
 * hit-testing, GetRect with a Graphics measures the label and caches its size until Type or a
 * height changes. GetIsInRect relies on that cache, so it tests a zero-size rectangle at Pos until
 * a measuring call has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;

namespace LevelEd
{
    public class TMarker
    {
        /// <summary>
        /// Member order matters: GetIsAttributeValid tests Type &lt; BUTTERFLY, so reordering
        /// changes which types carry height0. The names themselves are written to XML and matched
        /// exactly on load.
        /// </summary>
        public enum TType
        {
            PLATFORM_ABS,
            PLATFORM_REL,
            PLATFORM_RAMP_ABS,
            PLATFORM_RAMP_REL,
            ELEVATOR,
            STAR,
            BUTTERFLY,
            ENEMY,
            PLAYER,
            GOAL,
            TEXT,
            ARROW
        }

        /// <summary>
        /// TYPE and POS fall to the default branch of GetIsAttributeValid, so every type accepts
        /// them.
        /// </summary>
        public enum TAttribute
        {
            TYPE, POS, HEIGHT0, HEIGHT1, ANGLE, RADIUS, TEXT
        }

        private TType _Type;
        public TType Type 
        { 
            get { return _Type; } 
            set
            {
                _Type = value;
                // The cached label size depends on the type's display string, so it must be
                // re-measured.
                _RecalculateSize = true; 
            }
        }

        private Point _Pos;
        public Point Pos
        {
            get { return _Pos; }
        }
        public int X
        {
            get { return _Pos.X; }
            // Position does not affect the label size, so moving a marker leaves the cache valid.
            set { _Pos.X = value; }
        }
        public int Y
        {
            get { return _Pos.Y; }
            set { _Pos.Y = value; }
        }

        private int _Height0;
        public int Height0 
        { 
            get { return _Height0; } 
            set
            {
                _Height0 = value;
                _RecalculateSize = true;
            } 
        }

        private int _Height1;
        public int Height1
        {
            get { return _Height1; }
            set
            {
                _Height1 = value;
                _RecalculateSize = true;
            }
        }

        private int _Angle;
        public int Angle 
        { 
            get { return _Angle; } 
            // Angle is not part of the display string, so the size is not invalidated here.
            set { _Angle = value; }
        }

        private float _Radius;
        public float Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }

        private String _Text;
        public String Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// Holds attributes from the loaded XML that CreateMarker did not consume, so GetXmlFormat
        /// can write them back unchanged.
        /// </summary>
        private Dictionary<String, String> ExtraAttributes = new Dictionary<string, string>();
        private Size _Size;
        /// <summary>
        /// Set whenever the display string may have changed; only GetRect(Graphics, Font) clears
        /// it.
        /// </summary>
        private bool _RecalculateSize;

        /// <summary>
        /// Other values stay at their defaults, with Text null, until set or loaded.
        /// </summary>
        public TMarker(TType MarkerType)
        {
            _Type = MarkerType;
            _RecalculateSize = true;
        }

        public TMarker(TType MarkerType, Point MarkerPos, int Height0, int Height1, int Angle, float Radius, String Text)
        {
            _Type = MarkerType;
            _Pos = MarkerPos;
            _Height0 = Height0;
            _Height1 = Height1;
            _Angle = Angle;
            _Radius = Radius;
            _Text = Text;
            _RecalculateSize = true;
        }

        /// <summary>
        /// Width and Height are the canvas size, and pos is written as a fraction of it: X = 200 on
        /// Width 800 gives "0.25". The invariant culture keeps the decimal point stable across
        /// locales.
        /// </summary>
        public String GetXmlFormat(float Width, float Height)
        {
            StringBuilder Result = new StringBuilder();

            Result.Append("<marker ");

            Result.Append("type=\"" + _Type + "\" ");
            Result.Append("pos=\"" + (_Pos.X / Width).ToString(CultureInfo.InvariantCulture) + "," + (_Pos.Y / Height).ToString(CultureInfo.InvariantCulture) + "\" ");

            if (GetIsAttributeValid(_Type, TAttribute.HEIGHT0))
            {
                Result.Append("height0=\"" + _Height0 + "\" ");
            }
            if (GetIsAttributeValid(_Type, TAttribute.HEIGHT1))
            {
                Result.Append("height1=\"" + _Height1 + "\" ");
            }
            if (GetIsAttributeValid(_Type, TAttribute.ANGLE))
            {
                Result.Append("angle=\"" + _Angle + "\" ");
            }
            if (GetIsAttributeValid(_Type, TAttribute.RADIUS))
            {
                Result.Append("radius=\"" + _Radius.ToString(CultureInfo.InvariantCulture) + "\" ");
            }
            if (GetIsAttributeValid(_Type, TAttribute.TEXT))
            {
                // The text sits inside a quoted attribute, so quotes, ampersands and angle
                // brackets must be escaped.
                Result.Append("text=\"" + System.Security.SecurityElement.Escape(_Text) + "\" ");
            }

            // Extra values are escaped, but names are written as read, since they were already
            // valid attribute names.
            foreach (String Name in ExtraAttributes.Keys)
            {
                Result.Append(Name + "=\"" + System.Security.SecurityElement.Escape(ExtraAttributes[Name]) + "\" ");
            }

            Result.Append("/>");

            return Result.ToString();
        }

        /// <summary>
        /// Short label drawn at the marker and measured for its bounds. Relative types show "+"
        /// before positive heights, while negatives already carry "-": a PLATFORM_RAMP_REL with
        /// heights 3 and -2 gives "+3-&gt;-2".
        /// </summary>
        public String GetDisplayString()
        {
            switch (_Type)
            {
                case TType.PLATFORM_ABS:
                    return _Height0.ToString();
                case TType.PLATFORM_REL:
                    return GetSign(_Height0) + _Height0;
                case TType.PLATFORM_RAMP_ABS:
                    return String.Format("{0}->{1}", _Height0.ToString(), _Height1.ToString());
                case TType.PLATFORM_RAMP_REL:
                    return String.Format("{0}{1}->{2}{3}", GetSign(_Height0), _Height0.ToString(), GetSign(_Height1), _Height1.ToString());
                case TType.ELEVATOR:
                    return String.Format("E[{0}:{1}]", _Height0.ToString(), _Height1.ToString());
                case TType.STAR:
                    return "S" + _Height0;
                case TType.BUTTERFLY:
                    return "B";
                case TType.ENEMY:
                    return "E";
                case TType.PLAYER:
                    return "P";
                case TType.GOAL:
                    return "G" + _Height0;
                case TType.TEXT:
                    return "T";
                case TType.ARROW:
                    return "A";
            }

            // Reached only for a TType value outside the declared members.
            return String.Empty;
        }

        /// <summary>
        /// Measuring happens only when flagged, and rounding up keeps the label from being clipped.
        /// </summary>
        public Rectangle GetRect(Graphics DisplayGraphics, Font DisplayFont)
        {
            if (_RecalculateSize)
            {
                SizeF TextSize = DisplayGraphics.MeasureString(GetDisplayString(), DisplayFont);
                _Size = new Size((int)Math.Ceiling(TextSize.Width), (int)Math.Ceiling(TextSize.Height));
                _RecalculateSize = false;
            }

            return GetRect();
        }

        /// <summary>
        /// Right and Bottom count as inside, one pixel more than Rectangle.Contains. The cached
        /// size is used without re-measuring.
        /// </summary>
        public bool GetIsInRect(Point Location)
        {
            Rectangle Bounds = GetRect();
            return Location.X >= Bounds.Left && Location.X <= Bounds.Right && Location.Y >= Bounds.Top && Location.Y <= Bounds.Bottom;
        }

        /// <summary>
        /// These rules decide which attributes GetXmlFormat writes and which attributes
        /// CreateMarker reads and removes.
        /// </summary>
        public static bool GetIsAttributeValid(TType Type, TAttribute Attribute)
        {
            switch (Attribute)
            {
                case TAttribute.HEIGHT0:
                    // Type < BUTTERFLY covers the four platform kinds, ELEVATOR and STAR.
                    return Type < TType.BUTTERFLY || Type == TType.PLAYER || Type == TType.GOAL;
                case TAttribute.HEIGHT1:
                    switch (Type)
                    {
                        case TType.PLATFORM_RAMP_ABS:
                        case TType.PLATFORM_RAMP_REL:
                        case TType.ELEVATOR:
                            return true;
                        default:
                            return false;
                    }
                case TAttribute.ANGLE:
                    switch (Type)
                    {
                        case TType.PLATFORM_RAMP_ABS:
                        case TType.PLATFORM_RAMP_REL:
                        case TType.PLAYER:
                        case TType.ARROW:
                            return true;
                        default:
                            return false;
                    }
                case TAttribute.RADIUS:
                    return Type == TType.ENEMY;
                case TAttribute.TEXT:
                    return Type == TType.TEXT;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns null when type or pos is missing, the type name does not match exactly, pos has
        /// fewer than two parts, or a coordinate does not parse. On success it removes the
        /// attributes it consumes from MarkerNode, so the node is changed by the call.
        /// </summary>
        public static TMarker CreateMarker(XmlNode MarkerNode, int Width, int Height)
        {
            XmlAttribute AttType = (XmlAttribute)MarkerNode.Attributes.GetNamedItem("type");
            XmlAttribute AttPos = (XmlAttribute)MarkerNode.Attributes.GetNamedItem("pos");
            if (AttType == null || AttPos == null)
            {
                return null;
            }

            TMarker Result = null;
            // The match is case-sensitive against the enum names written by GetXmlFormat.
            foreach (TType MarkerType in Enum.GetValues(typeof(TType)))
            {
                if(MarkerType.ToString().Equals(AttType.Value))
                {
                    Result = new TMarker(MarkerType);
                    break;
                }
            }

            if (Result == null)
            {
                return null;
            }

            String[] Parameters = AttPos.Value.Split(',');

            // Parts beyond the first two are ignored.
            if (Parameters.Length < 2)
            {
                return null;
            }

            try
            {
                // The cast truncates. On an 800x600 canvas, "0.5,0.25" gives (400, 150).
                Result.X = (int)(Width * float.Parse(Parameters[0], CultureInfo.InvariantCulture));
                Result.Y = (int)(Height * float.Parse(Parameters[1], CultureInfo.InvariantCulture));
            }
            catch (FormatException)
            {
                return null;
            }

            // Removal comes only after validation succeeds, so an early null return leaves the
            // node untouched.
            MarkerNode.Attributes.Remove(AttType);
            MarkerNode.Attributes.Remove(AttPos);

            if (GetIsAttributeValid(Result._Type, TAttribute.HEIGHT0))
            {
                XmlAttribute AttHeight0 = (XmlAttribute)MarkerNode.Attributes.GetNamedItem("height0");
                MarkerNode.Attributes.Remove(AttHeight0);

                // Defaults to 1 when the attribute is missing or not an integer.
                SetInt(AttHeight0, 1, ref Result._Height0);
            }

            if (GetIsAttributeValid(Result._Type, TAttribute.HEIGHT1))
            {
                XmlAttribute AttHeight1 = (XmlAttribute)MarkerNode.Attributes.GetNamedItem("height1");
                MarkerNode.Attributes.Remove(AttHeight1);

                // Defaults to 2 under the same rule.
                SetInt(AttHeight1, 2, ref Result._Height1);
            }

            if (GetIsAttributeValid(Result._Type, TAttribute.ANGLE))
            {
                XmlAttribute AttAngle = (XmlAttribute)MarkerNode.Attributes.GetNamedItem("angle");
                MarkerNode.Attributes.Remove(AttAngle);

                // Defaults to 0 under the same rule.
                SetInt(AttAngle, 0, ref Result._Angle);
            }

            if (GetIsAttributeValid(Result._Type, TAttribute.RADIUS))
            {
                // The default of 10 stays when the attribute is absent or malformed.
                Result._Radius = 10;

                XmlAttribute AttRadius = (XmlAttribute)MarkerNode.Attributes.GetNamedItem("radius");
                MarkerNode.Attributes.Remove(AttRadius);

                if (AttRadius != null)
                {
                    try
                    {
                        Result._Radius = float.Parse(AttRadius.Value, CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                    }
                }
            }

            if (GetIsAttributeValid(Result._Type, TAttribute.TEXT))
            {
                // Starts empty rather than null, so a TEXT marker loaded without text still has a
                // string.
                Result._Text = String.Empty;

                XmlAttribute AttText = (XmlAttribute)MarkerNode.Attributes.GetNamedItem("text");
                MarkerNode.Attributes.Remove(AttText);

                if (AttText != null)
                {
                    Result._Text = AttText.Value;
                }
            }

            // What remains includes attributes invalid for this type, such as a radius on a STAR,
            // and these are kept as extras and re-emitted on save.
            foreach (XmlAttribute Attribute in MarkerNode.Attributes)
            {
                Result.ExtraAttributes.Add(Attribute.Name, Attribute.Value);
            }

            return Result;
        }

        /// <summary>
        /// Zero and negatives get no prefix here, because a negative number already prints its own
        /// "-".
        /// </summary>
        private String GetSign(int Height)
        {
            if (Height > 0)
            {
                return "+";
            }

            return String.Empty;
        }

        /// <summary>
        /// Centres the cached size on Pos using integer halves. A 21x13 label at (100, 50) starts
        /// at (90, 44).
        /// </summary>
        private Rectangle GetRect()
        {
            Point Location = new Point(Pos.X - (_Size.Width / 2), Pos.Y - (_Size.Height / 2));
            return new Rectangle(Location, _Size);
        }

        private static void SetInt(XmlNode Node, int DefaultValue, ref int Value)
        {
            // The default is assigned first, so a missing or unparseable value leaves it in place.
            Value = DefaultValue;
            if (Node != null)
            {
                try
                {
                    Value = Int32.Parse(Node.Value);
                }
                catch (FormatException)
                {
                }
            }
        }
    }
}
