/*
 * Picks the data template for each menu entry from its Source value: Logout and Language entries
 * get their own templates, and every other value falls back to FrameTemplate. A template property
 * that was never set is returned as null.
 */
using System;
using TeltaRel.Enums;
using TeltaRel.Model;
using Xamarin.Forms;

namespace TeltaRel.Helpers
{
    public class MenuListTemplateSelector : DataTemplateSelector
    {
        public DataTemplate FrameTemplate { set; get; }
        public DataTemplate LogoutTemplate { set; get; }
        public DataTemplate LanguageTemplate { set; get; }

        public MenuListTemplateSelector()
        {
        }

        protected override DataTemplate OnSelectTemplate(Object item, BindableObject container)
        {
            var template = FrameTemplate;

            var menu = item as Model.MenuItem;
            // Each item must be a Model.MenuItem, because Source is read straight after the cast
            // with no null check.
            switch (menu.Source)
            {
                case MenuItemTemplate.Logout:
                    template = LogoutTemplate;
                    break;
                case MenuItemTemplate.Language:
                    template = LanguageTemplate;
                    break;
                default:
                    template = FrameTemplate;
                    break;
            }

            return template;
        }
    }
}
