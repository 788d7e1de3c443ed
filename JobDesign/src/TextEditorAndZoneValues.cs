using Galtarix.OmniPageCSDK.IproPlus.JobDesign;
using Galtarix.OmniPageCSDK.IproPlus.JobDesign.Core.Design;
using System;
using System.Activities.Presentation.Converters;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
#region Text Value Editor Code
    internal class TextPropertyValueEditor : DialogPropertyValueEditor
    {
        private SynchronizationContext context;
        private PropertyEditorResources propertyeditorresources = new PropertyEditorResources();
        public TextPropertyValueEditor()
        {
            this.InlineEditorTemplate = propertyeditorresources["TextEditorTemplate"] as DataTemplate;
        }

        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            context = SynchronizationContext.Current;

            context.Post(o =>
            {
                TextTypeAttribute textTypeAttribute = null;

                ModelItem item = new ModelPropertyEntryToOwnerActivityConverter().Convert(propertyValue.ParentProperty, typeof(ModelItem), false, null) as ModelItem;

                if (item != null)
                {
                    var editingContext = item.GetEditingContext();
                    if (editingContext != null && editingContext.Items.GetValue<System.Activities.Presentation.Hosting.ReadOnlyState>().IsReadOnly)
                        // Do not edit any more if the editor is in "view" mode
                        return;
                }

                if (item != null)
                    textTypeAttribute = (TextTypeAttribute)Attribute.GetCustomAttribute(item.ItemType.GetProperty(propertyValue.ParentProperty.PropertyName), typeof(TextTypeAttribute));
                
                if (textTypeAttribute == null)
                    return; 

                PersistText persistText = null;
                string caption = null;

                // Evaluate the attribute
                var value = propertyValue.Value as String;
                if (!string.IsNullOrEmpty(value))
                    value = (string)value.Clone();

                switch (textTypeAttribute.TextType)
                {
                    case TextType.XML:
                        persistText = new XMLPersistText(value, true);
                        persistText.Editor = global::Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.Properties.Settings.Default.XMLEditor;
                        caption = "XML Script";
                        break;
                    case TextType.CSharp:
                        persistText = new CSharpPersistText(value, true);
                        persistText.Editor = global::Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.Properties.Settings.Default.CSEditor;
                        caption = "C# Script";
                        break;
                }
                using TextView view = new TextView(persistText);
                view.Text = caption;
                if (view.ShowDialog() != DialogResult.OK)
                    return;

                // Let the PropertyValue.Value be the Text
                propertyValue.Value = view.PersistText.Text;
            }, propertyValue);
        }
    }

    internal class TextTypeAttribute : Attribute
    {
        public TextTypeAttribute(TextType type)
        {
            this.TextType = type;
        }

        public TextType TextType { get; set; }
    }

    #endregion // Text Value Editor Code

    #region JobItem Property Classes

    [DisplayName("Rectangle")]
    public class ZoneRectangle : ICloneable
    {
        public string Name { get; set; }
        public Rectangle Rectangle { get; set; }
        public Index Page { get; set; }
        public UNITTYPE Unit { get; set; }
        public IMAGEINDEX Coordinates { get; set; }

        public ZoneRectangle()
        {
            this.Coordinates = IMAGEINDEX.ZONE;
            this.Page = new Index();
        }

        public virtual object Clone()
        {
            ZoneRectangle clone = new ZoneRectangle();

            if (!string.IsNullOrEmpty(this.Name))
                clone.Name = (string)this.Name.Clone();

            clone.Rectangle = this.Rectangle;

            if (this.Page != null)
                clone.Page = (Index)this.Page.Clone();

            clone.Unit = this.Unit;
            clone.Coordinates = this.Coordinates;

            return clone;
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.Name))
                return this.Name;
            else
                if (Personalization.DeveloperMode)
                    return this.GetType().Name;
                else
                    return "Enter a name!";
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void LoadPage(XElement node)
        {
            var attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Page/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr == null)
                throw new Exception("Missing attribute: Page/@value");
            this.Page = Index.Parse(attr.Value);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void Load(XElement node)
        {
            // Rectangle
            Rectangle rectangle = new Rectangle();

            var attr = node.Attribute("left");
            if (attr == null)
                throw new Exception("Missing attribute: left");
            rectangle.X = int.Parse(attr.Value);

            attr = node.Attribute("top");
            if (attr == null)
                throw new Exception("Missing attribute: top");
            rectangle.Y = int.Parse(attr.Value);

            attr = node.Attribute("right");
            if (attr == null)
                throw new Exception("Missing attribute: right");
            rectangle.Width = int.Parse(attr.Value) - rectangle.X;

            attr = node.Attribute("bottom");
            if (attr == null)
                throw new Exception("Missing attribute: bottom");
            rectangle.Height = int.Parse(attr.Value) - rectangle.Y;

            this.Rectangle = rectangle;

            // Metadata
            attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Name/@value")).Cast<XAttribute>().FirstOrDefault();
            this.Name = attr != null ? attr.Value : null;

            this.LoadPage(node);

            attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//UnitType/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr == null)
                throw new Exception("Missing attribute: UnitType/@value");
            int value;
            if (int.TryParse(attr.Value, out value))
            {
                if (!Enum.IsDefined(typeof(UNITTYPE), value))
                    throw new Exception("Invalid UNITTYPE value");
                this.Unit = (UNITTYPE)Enum.ToObject(typeof(UNITTYPE), value);
            }
            else
                this.Unit = (UNITTYPE)Enum.Parse(typeof(UNITTYPE), attr.Value);

            attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//PageCoordinates/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr == null)
                throw new Exception("Missing attribute: PageCoordinates/@value");
            if (int.TryParse(attr.Value, out value))
            {
                if (!Enum.IsDefined(typeof(IMAGEINDEX), value))
                    throw new Exception("Invalid IMAGEINDEX value");
                this.Coordinates = (IMAGEINDEX)Enum.ToObject(typeof(IMAGEINDEX), value);
            }
            else
                this.Coordinates = (IMAGEINDEX)Enum.Parse(typeof(IMAGEINDEX), attr.Value);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement StorePage(ref int? inputfileindex)
        {
            XElement pageElem = new XElement("Page");
            pageElem.Add(new XAttribute("type", "integer"));
            pageElem.Add(new XAttribute("value", this.Page.ToString()));
            return pageElem;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement Store(ref int? inputfileindex)
        {
            // Rectangle
            XElement rectangleElem = new XElement("Zone");
            rectangleElem.Add(new XAttribute("left", this.Rectangle.Left));
            rectangleElem.Add(new XAttribute("top", this.Rectangle.Top));
            rectangleElem.Add(new XAttribute("right", this.Rectangle.Right));
            rectangleElem.Add(new XAttribute("bottom", this.Rectangle.Bottom));

            if (!string.IsNullOrEmpty(this.Name))
            {
                XElement tagElem = new XElement("Name");
                tagElem.Add(new XAttribute("type", "string"));
                tagElem.Add(new XAttribute("value", this.Name));
                rectangleElem.Add(tagElem);
            }

            XElement pageElem = this.StorePage(ref inputfileindex);
            if (pageElem != null)
                rectangleElem.Add(pageElem);

            XElement unittypeElem = new XElement("UnitType");
            unittypeElem.Add(new XAttribute("type", "integer"));
            unittypeElem.Add(new XAttribute("value", this.Unit.ToString()));
            rectangleElem.Add(unittypeElem);

            XElement coordsElem = new XElement("PageCoordinates");
            coordsElem.Add(new XAttribute("type", "integer"));
            coordsElem.Add(new XAttribute("value", this.Coordinates.ToString()));
            rectangleElem.Add(coordsElem);

            return rectangleElem;
        }
    }

    public class QualifiedZoneRectangle : ZoneRectangle
    {
        [EditorAttribute(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Source { get; set; }

        public override object Clone()
        {
            QualifiedZoneRectangle clone = new QualifiedZoneRectangle();

            if (!string.IsNullOrEmpty(this.Name))
                clone.Name = (string)this.Name.Clone();

            clone.Rectangle = this.Rectangle;

            if (this.Page != null)
                clone.Page = (Index)this.Page.Clone();

            clone.Unit = this.Unit;
            clone.Coordinates = this.Coordinates;

            if (!string.IsNullOrEmpty(this.Source))
                clone.Source = (string)this.Source.Clone();

            return clone;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void LoadPage(XElement node)
        {
            var attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Source/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr != null)
            {
                this.Source = attr.Value;

                attr = ((System.Collections.IEnumerable)attr.Parent.XPathEvaluate(".//SourcePage/@value")).Cast<XAttribute>().FirstOrDefault();
                if (attr == null)
                    throw new Exception("Missing attribute: SourcePage/@value");
                this.Page = Index.Parse(attr.Value);
            }
            else
            {
                this.Source = null;
                this.Page = new Index();
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XElement StorePage(ref int? inputfileindex)
        {
            XElement sourceElem = new XElement("Source");
            sourceElem.Add(new XAttribute("type", "string"));
            if (inputfileindex != null)
                sourceElem.Add(new XAttribute("value", JobItem.ParameterInputFile(ref inputfileindex)));
            else    
                sourceElem.Add(new XAttribute("value", string.IsNullOrEmpty(this.Source) ? "" : Environment.ExpandEnvironmentVariables(this.Source)));
            
            XElement pageElem = new XElement("SourcePage");
            pageElem.Add(new XAttribute("type", "integer"));
            pageElem.Add(new XAttribute("value", this.Page.ToString()));
            sourceElem.Add(pageElem);

            return sourceElem;
        }
    }

    [DisplayName("Zone")]
    public class IndexedZone : ICloneable
    {
        public Index Page { get; set; }
        public Index Index { get; set; }
        public IMAGEINDEX Coordinates { get; set; }
        public UNITTYPE Unit { get; set; }

        public IndexedZone()
        {
            this.Coordinates = IMAGEINDEX.ZONE;
            this.Page = new Index();
            this.Index = new Index();
        }

        public virtual object Clone()
        {
            IndexedZone clone = new IndexedZone();

            if (this.Page != null)
                clone.Page = (Index)this.Page.Clone();

            if (this.Index != null)
                clone.Index = (Index)this.Index.Clone();

            clone.Coordinates = this.Coordinates;
            clone.Unit = this.Unit;

            return clone;
        }

        public override string ToString()
        {
            if (Personalization.DeveloperMode)
                return this.GetType().Name;
            else
                return "Zone";
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void LoadPage(XElement node)
        {
            var attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Page/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr == null)
                throw new Exception("Missing attribute: Page/@value");
            this.Page = global::Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.Index.Parse(attr.Value);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void Load(XElement node)
        {
            // Metadata
            this.LoadPage(node);

            var attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Index/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr == null)
                throw new Exception("Missing attribute: Index/@value");
            this.Index = global::Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.Index.Parse(attr.Value);

            attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//UnitType/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr == null)
                throw new Exception("Missing attribute: UnitType/@value");
            int value;
            if (int.TryParse(attr.Value, out value))
            {
                if (!Enum.IsDefined(typeof(UNITTYPE), value))
                    throw new Exception("Invalid UNITTYPE value");
                this.Unit = (UNITTYPE)Enum.ToObject(typeof(UNITTYPE), value);
            }
            else
                this.Unit = (UNITTYPE)Enum.Parse(typeof(UNITTYPE), attr.Value);

            attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//PageCoordinates/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr == null)
                throw new Exception("Missing attribute: PageCoordinates/@value");
            if (int.TryParse(attr.Value, out value))
            {
                if (!Enum.IsDefined(typeof(IMAGEINDEX), value))
                    throw new Exception("Invalid IMAGEINDEX value");
                this.Coordinates = (IMAGEINDEX)Enum.ToObject(typeof(IMAGEINDEX), value);
            }
            else
                this.Coordinates = (IMAGEINDEX)Enum.Parse(typeof(IMAGEINDEX), attr.Value);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement StorePage(ref int? inputfileindex)
        {
            XElement pageElem = new XElement("Page");
            pageElem.Add(new XAttribute("type", "integer"));
            pageElem.Add(new XAttribute("value", this.Page.ToString()));
            return pageElem;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement Store(ref int? inputfileindex)
        {
            XElement tableElem = new XElement("Zone");
            
            // Metadata
            XElement pageElem = this.StorePage(ref inputfileindex);
            if (pageElem != null)
                tableElem.Add(pageElem);

            XElement indexElem = new XElement("Index");
            indexElem.Add(new XAttribute("type", "integer"));
            indexElem.Add(new XAttribute("value", this.Index.ToString()));
            tableElem.Add(indexElem);

            XElement unittypeElem = new XElement("UnitType");
            unittypeElem.Add(new XAttribute("type", "integer"));
            unittypeElem.Add(new XAttribute("value", this.Unit.ToString()));
            tableElem.Add(unittypeElem);

            XElement coordsElem = new XElement("PageCoordinates");
            coordsElem.Add(new XAttribute("type", "integer"));
            coordsElem.Add(new XAttribute("value", this.Coordinates.ToString()));
            tableElem.Add(coordsElem);

            return tableElem;
        }
    }

    public class QualifiedIndexedZone : IndexedZone
    {
        [EditorAttribute(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Source { get; set; }

        public override object Clone()
        {
            QualifiedIndexedZone clone = new QualifiedIndexedZone();

            if (this.Page != null)
                clone.Page = (Index)this.Page.Clone();

            if (this.Index != null)
                clone.Index = (Index)this.Index.Clone();

            clone.Coordinates = this.Coordinates;
            clone.Unit = this.Unit;

            if (!string.IsNullOrEmpty(this.Source))
                clone.Source = (string)this.Source.Clone();

            return clone;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void LoadPage(XElement node)
        {
            var attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Source/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr != null)
            {
                this.Source = attr.Value;

                attr = ((System.Collections.IEnumerable)attr.Parent.XPathEvaluate(".//SourcePage/@value")).Cast<XAttribute>().FirstOrDefault();
                if (attr == null)
                    throw new Exception("Missing attribute: SourcePage/@value");
                this.Page = global::Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.Index.Parse(attr.Value);
            }
            else
            {
                this.Source = null;
                this.Page = new Index();
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XElement StorePage(ref int? inputfileindex)
        {
            XElement sourceElem = new XElement("Source");
            sourceElem.Add(new XAttribute("type", "string"));
            if (inputfileindex != null)
                sourceElem.Add(new XAttribute("value", JobItem.ParameterInputFile(ref inputfileindex)));
            else    
                sourceElem.Add(new XAttribute("value", string.IsNullOrEmpty(this.Source) ? "" : Environment.ExpandEnvironmentVariables(this.Source)));
            
            XElement pageElem = new XElement("SourcePage");
            pageElem.Add(new XAttribute("type", "integer"));
            pageElem.Add(new XAttribute("value", this.Page.ToString()));
            sourceElem.Add(pageElem);

            return sourceElem;
        }
    }

    [DisplayName("Zone")]
    public class NamedZone : ICloneable
    {
        public string Name { get; set; }
        public Index Page { get; set; }
        public IMAGEINDEX Coordinates { get; set; }
        public UNITTYPE Unit { get; set; }

        public NamedZone()
        {
            this.Coordinates = IMAGEINDEX.ZONE;
            this.Page = new Index();
        }

        public virtual object Clone()
        {
            NamedZone clone = new NamedZone();

            if (!string.IsNullOrEmpty(this.Name))
                clone.Name = (string)this.Name.Clone();

            if (this.Page != null)
                clone.Page = (Index)this.Page.Clone();

            clone.Coordinates = this.Coordinates;
            clone.Unit = this.Unit;

            return clone;
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.Name))
                return this.Name;
            else
                if (Personalization.DeveloperMode)
                    return this.GetType().Name;
                else
                    return "Enter a name!";
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void LoadPage(XElement node)
        {
            var attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Page/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr == null)
                throw new Exception("Missing attribute: Page/@value");
            this.Page = Index.Parse(attr.Value);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void Load(XElement node)
        {
            // Name
            var attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Name/@value")).Cast<XAttribute>().FirstOrDefault();
            this.Name = attr != null ? attr.Value : null;

            // Metadata
            this.LoadPage(node);

            attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//UnitType/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr == null)
                throw new Exception("Missing attribute: UnitType/@value");
            int value;
            if (int.TryParse(attr.Value, out value))
            {
                if (!Enum.IsDefined(typeof(UNITTYPE), value))
                    throw new Exception("Invalid UNITTYPE value");
                this.Unit = (UNITTYPE)Enum.ToObject(typeof(UNITTYPE), value);
            }
            else
                this.Unit = (UNITTYPE)Enum.Parse(typeof(UNITTYPE), attr.Value);

            attr = ((System.Collections.IEnumerable)node.XPathEvaluate(".//PageCoordinates/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attr == null)
                throw new Exception("Missing attribute: PageCoordinates/@value");
            if (int.TryParse(attr.Value, out value))
            {
                if (!Enum.IsDefined(typeof(IMAGEINDEX), value))
                    throw new Exception("Invalid IMAGEINDEX value");
                this.Coordinates = (IMAGEINDEX)Enum.ToObject(typeof(IMAGEINDEX), value);
            }
            else
                this.Coordinates = (IMAGEINDEX)Enum.Parse(typeof(IMAGEINDEX), attr.Value);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement StorePage(ref int? inputfileindex)
        {
            XElement pageElem = new XElement("Page");
            pageElem.Add(new XAttribute("type", "integer"));
            pageElem.Add(new XAttribute("value", this.Page.ToString()));
            return pageElem;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement Store(ref int? inputfileindex)
        {
            XElement tableElem = new XElement("Zone");
            
            // Name
            var tagElem = new XElement("Name");
            tagElem.Add(new XAttribute("type", "string"));
            tagElem.Add(new XAttribute("value", string.IsNullOrEmpty(this.Name) ? "" : this.Name));
            tableElem.Add(tagElem);

            // Metadata
            XElement pageElem = this.StorePage(ref inputfileindex);
            if (pageElem != null)
                tableElem.Add(pageElem);

            XElement unittypeElem = new XElement("UnitType");
            unittypeElem.Add(new XAttribute("type", "integer"));
            unittypeElem.Add(new XAttribute("value", this.Unit.ToString()));
            tableElem.Add(unittypeElem);

            XElement coordsElem = new XElement("PageCoordinates");
            coordsElem.Add(new XAttribute("type", "integer"));
            coordsElem.Add(new XAttribute("value", this.Coordinates.ToString()));
            tableElem.Add(coordsElem);

            return tableElem;
        }
    }

    #endregion // JobItem Property Classes
}
