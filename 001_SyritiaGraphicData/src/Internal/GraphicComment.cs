/*
 * A comment graphic object that holds text, a frame flag, an opacity flag, a signal-description
 * flag, and a color and font stored as invariant strings. The Color and Font properties are
 * XmlIgnore views, converted through TypeConverters to and from CommentColorName and
 * CommentFontString. Those two strings are what XmlSerializer stores.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Syritia.GraphicData.Internal
{
    [Serializable]
    public class GraphicComment : GraphicObject, IGraphicComment
    {
        private string text;
        private bool withFrame;
        private bool opaque;

        private Color commentColor;
        private Font commentFont;
        /// <summary>
        /// Converters are rebuilt at construction and after deserialization rather than serialized.
        /// </summary>
        [NonSerialized]
        private TypeConverter tf = TypeDescriptor.GetConverter(typeof(Font));
        [NonSerialized]
        private TypeConverter tc = TypeDescriptor.GetConverter(typeof(Color));
        private string commentColorName = Color.Black.Name;
        /// <summary>
        /// Font converter string form, parsed on the first CommentFont read.
        /// </summary>
        private string commentFontString = "Arial; 10pt";
        private bool isSignalDescription;

        public GraphicComment()
            : base()
        {
        }

        /// <summary>
        /// Runs after formatter deserialization, because the NonSerialized converter fields would
        /// otherwise be null and CommentColor and CommentFont would fail.
        /// </summary>
        [OnDeserialized]
        private void RestoreConverters(StreamingContext context)
        {
            tf = TypeDescriptor.GetConverter(typeof(Font));
            tc = TypeDescriptor.GetConverter(typeof(Color));
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public bool WithFrame
        {
            get { return withFrame; }
            set { withFrame = value; }
        }
        public bool Opaque
        {
            get { return opaque; }
            set { opaque = value; }
        }

        public string CommentColorName
        {
            get { return commentColorName; }
            set { commentColorName = value; }
        }
        /// <summary>
        /// The getter re-parses CommentColorName on every call and overwrites the cached field. The
        /// setter compares against that cached field, which stays Color.Empty until the getter or
        /// setter has run, and rewrites the name only when the value differs.
        /// </summary>
        [XmlIgnore()]
        public Color CommentColor
        {
            get
            {
                commentColor = (Color)tc.ConvertFromInvariantString(commentColorName);
                return commentColor;

            }
            set
            {
                if (commentColor != value)
                {
                    commentColor = value;
                    commentColorName = tc.ConvertToInvariantString(commentColor);
                }
            }
        }
        public string CommentFontString
        {
            get { return commentFontString; }
            set { commentFontString = value; }
        }
        /// <summary>
        /// Parsed once from CommentFontString and cached, so assigning CommentFontString afterwards
        /// does not change the font returned here. Replacing the font disposes the previous
        /// instance, so a Font obtained earlier from this getter must not be used afterwards.
        /// </summary>
        [XmlIgnore()]
        public Font CommentFont
        {
            get
            {
                if (commentFont == null)
                {
                    commentFont = (Font)tf.ConvertFromInvariantString(commentFontString);
                }

                return commentFont;
            }
            set
            {
                if (commentFont != value)
                {
                    if (commentFont != null)
                    {
                        commentFont.Dispose();
                    }

                    commentFont = value;
                    CommentFontString = tf.ConvertToInvariantString(commentFont);
                }
            }
        }

        public bool IsSignalDescription
        {
            get { return isSignalDescription; }
            set { isSignalDescription = value; }
        }

    }
}
