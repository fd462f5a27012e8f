// Stands in for Infragistics.Win.UIElement and the draw/creation filter interfaces (the element tree and
// hit testing of the Infragistics WinForms suite), written from the callers. A control of this stand-in
// builds its elements itself: each element has a rectangle, an optional context object (a row, an item...)
// and child elements; ElementFromPoint finds the deepest element under a point, GetContext walks up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public class UIElement
    {
        private readonly object context;

        public UIElement(UIElement parent) : this(parent, null, Rectangle.Empty) { }

        public UIElement(UIElement parent, object context, Rectangle rect)
        {
            Parent = parent;
            this.context = context;
            Rect = rect;
            ChildElements = new UIElementsCollection();
        }

        public UIElement Parent { get; private set; }
        public Rectangle Rect { get; set; }
        public UIElementsCollection ChildElements { get; private set; }

        /// <summary>
        /// Used by the owning control to answer hit tests lazily: given a point in control coordinates it
        /// returns the element under it (usually a new child of this element), or null.
        /// </summary>
        internal Func<Point, UIElement> HitTest { get; set; }

        public virtual UIElement ElementFromPoint(Point point)
        {
            if (HitTest != null)
            {
                var hit = HitTest(point);
                if (hit != null) return hit;
            }
            if (!Rect.IsEmpty && !Rect.Contains(point)) return null;
            for (int i = ChildElements.Count - 1; i >= 0; i--)
            {
                var found = ChildElements[i].ElementFromPoint(point);
                if (found != null) return found;
            }
            return this;
        }

        /// <summary>The nearest context object (this element's or an ancestor's) of the given type.</summary>
        public virtual object GetContext(Type type)
        {
            for (var e = this; e != null; e = e.Parent)
                if (e.context != null && (type == null || type.IsInstanceOfType(e.context)))
                    return e.context;
            return null;
        }

        public object GetContext()
        {
            return GetContext(null);
        }

        /// <summary>The first descendant element of the given type (depth first), or null.</summary>
        public UIElement GetDescendant(Type type)
        {
            foreach (var child in ChildElements)
            {
                if (type.IsInstanceOfType(child)) return child;
                var found = child.GetDescendant(type);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Lets a creation filter take part in building the child elements.</summary>
        internal void CreateChildElements(IUIElementCreationFilter filter, Action<UIElement> create)
        {
            if (filter != null && filter.BeforeCreateChildElements(this)) return;
            ChildElements.Clear();
            create(this);
            if (filter != null) filter.AfterCreateChildElements(this);
        }
    }

    public class UIElementsCollection : IEnumerable<UIElement>
    {
        private readonly List<UIElement> items = new List<UIElement>();

        public int Count { get { return items.Count; } }
        public UIElement this[int index] { get { return items[index]; } }
        public void Add(UIElement element) { items.Add(element); }
        public void Remove(UIElement element) { items.Remove(element); }
        public void Clear() { items.Clear(); }
        public bool Contains(UIElement element) { return items.Contains(element); }

        public IEnumerator<UIElement> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public interface IUIElementCreationFilter
    {
        void AfterCreateChildElements(UIElement parent);
        bool BeforeCreateChildElements(UIElement parent);
    }

    public interface IUIElementDrawFilter
    {
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
    }

    /// <summary>Glyph set (check box / radio button look) an editor draws with.</summary>
    public class GlyphInfoBase
    {
        internal GlyphInfoBase(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public struct UIElementDrawParams
    {
        public static readonly GlyphInfoBase Office2007CheckBoxGlyphInfo = new GlyphInfoBase("Office2007CheckBox");
        public static readonly GlyphInfoBase Office2007RadioButtonGlyphInfo = new GlyphInfoBase("Office2007RadioButton");

        public UIElementDrawParams(UIElement element, Graphics graphics)
        {
            Element = element;
            Graphics = graphics;
        }

        public UIElement Element { get; private set; }
        public Graphics Graphics { get; private set; }
    }

    /// <summary>Helpers the controls of this stand-in use to honour a draw filter.</summary>
    internal static class DrawFilterHelper
    {
        /// <summary>True when the filter takes over drawing the focus rectangle (so the control should not show one).</summary>
        public static bool SuppressesFocus(IUIElementDrawFilter filter, UIElement element)
        {
            if (filter == null) return false;
            var p = new UIElementDrawParams(element, null);
            if ((filter.GetPhasesToFilter(ref p) & DrawPhase.BeforeDrawFocus) == 0) return false;
            return filter.DrawElement(DrawPhase.BeforeDrawFocus, ref p);
        }
    }
}
