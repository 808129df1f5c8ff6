/*
 * Chooses between two data templates for RTF font items based only on the global setting
 * DontShowRtfFontsWithFontFamily, ignoring the item itself.
 */
using WelleNex.Einstellungen;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Extensions.DataTemplateSelectors
{
    using Settings = WelleNex.Einstellungen.Settings;

	public class RtfFontDataTemplateSelector : DataTemplateSelector
	{
	    public DataTemplate FontTemplate
	    {
	        get;
	        set;
	    }

	    public DataTemplate WithoutFontTemplate
	    {
	        get;
	        set;
	    }

	    public override DataTemplate SelectTemplate(object item, DependencyObject container)
	    {
	        // The setting is read on each call, so templates chosen later follow its current
	        // value.
	        if (Settings.Instance.DontShowRtfFontsWithFontFamily)
            {
                return WithoutFontTemplate;    
            }
	        return FontTemplate;
	    }
	}
}
