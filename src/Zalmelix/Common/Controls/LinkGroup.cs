/*
 * Makes a set of controls act as one link: hovering or pressing any member recolours every member
 * together. AddChild subscribes to each control's mouse events, recurses into its children and
 * gives each the group's Id. It also records each control's reflected Color property and its
 * colour at that moment. Mouse enter, exit, down and up set two flags, and each change pushes the
 * resulting colour to all recorded members.
 */
namespace Zalmelix.Common.Controls
{
    using System.Collections.Generic;
    using System.Reflection;
    using Zalmelix.Core;
    using Zalmelix.Core.Controls;
    using Zalmelix.Core.Events;
    using UnityEngine;

    public class LinkGroup
    {
        List<Element> children = new List<Element>();
        GUIStyle style;

        public LinkGroup(string styleName)
        {
            style = GUIStyleProvider.Current["link", styleName];
        }

        public LinkGroup() : this(string.Empty) {}

        public object Id { get; set; }

        public void AddChild(ControlBase control)
        {
            control.MouseEnter += OnMouseEnter;
            control.MouseExit += OnMouseExit;
            control.MouseDown += OnMouseDown;

            // The Id is copied when the control is added; changing Id afterwards leaves earlier
            // members unchanged.
            control.Id = Id;
            children.Add(new Element(control));

            // Nested children join the group too, so entering any of them highlights the whole
            // link.
            foreach (ControlBase child in control.Children)
                AddChild(child);
        }

        private bool isMouseOver;
        private void OnMouseEnter(object sender, MouseEventArgs args)
        {
            isMouseOver = true;
            UpdateChildren();
        }

        private void OnMouseExit(object sender, MouseEventArgs args)
        {
            isMouseOver = false;
            UpdateChildren();
        }

        private bool isMouseDown;
        private void OnMouseDown(object sender, MouseEventArgs args)
        {
            // Mouse-up comes from the global manager, so a release outside the group still clears
            // the pressed state; the group listens only while pressed, so the manager does not
            // keep a discarded group.
            GUIManager.Instance.MouseUp -= OnMouseUp;
            // The preceding removal keeps a single subscription even if mouse-down arrives twice
            // before a release.
            GUIManager.Instance.MouseUp += OnMouseUp;
            isMouseDown = true;
            UpdateChildren();
        }

        private void OnMouseUp(object sender, MouseEventArgs args)
        {
            GUIManager.Instance.MouseUp -= OnMouseUp;
            isMouseDown = false;
            UpdateChildren();
        }

        private Color GetColorForControl(Element element)
        {
            // Pressed and hovered gives the active colour, and hovered alone gives hover. Outside
            // the group each control gets back its recorded colour, even while still pressed.
            if (isMouseOver)
            {
                if (isMouseDown)
                    return style.active.textColor;
                else
                    return style.hover.textColor;
            }

            return element.color;
        }

        private void UpdateChildren()
        {
            foreach (var element in children)
                element.SetControlColor(GetColorForControl(element));
        }

        /// <summary>
        /// Pairs a control with its reflected Color property and the colour it had when added.
        /// </summary>
        class Element
        {
            public Color color;
            public ControlBase control;
            public PropertyInfo colorProperty;

            public Element(ControlBase control)
            {
                this.control = control;
                // Looks up a public property named Color. Controls without one stay tracked but
                // are never recoloured.
                this.colorProperty = control.GetType().GetProperty("Color");

                if (colorProperty != null)
                    color = (Color)colorProperty.GetValue(control, null);
            }

            public void SetControlColor(Color color)
            {
                if (colorProperty != null)
                    colorProperty.SetValue(control, color, null);
            }
        }
    }
}
