/*
 * Lets the user pick one of five colour themes, each in a normal and a plain variant, and switch
 * the UseCleartype setting. Every theme button and the plain checkbox does the same steps: it
 * writes a theme name to Settings.Instance.ThemeSelected, empties the application resource
 * dictionary, loads the matching XAML file from the _Themes folder and then calls InitActive.
 * InitActive reads the stored name back, shows the marker of the active colour and sets both
 * checkboxes to match. It also sets NeustartFordern by comparing the active theme with OldTheme.
 * All handlers read and write the stored theme string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Einstellungen;

namespace WelleNex.Settings
{
	public partial class Themes : UserControl
	{
		/// <summary>
		/// Set by InitActive: true when exactly one of OldTheme and the active theme is Black or
		/// BlackPlain, false otherwise.
		/// </summary>
		public bool NeustartFordern = false;
		/// <summary>
		/// Compared with the active theme in InitActive; nothing here assigns it, and while it is
		/// null it counts as a non-black theme.
		/// </summary>
		public string OldTheme;

		/// <summary>
		/// Die Seite gibt es einmal; die Einstellungen und der Einrichtungsassistent zeigen sie.
		/// </summary>
		static Themes()
		{
			// Runs the instance constructor, so the first access to Themes already reads
			// StartSettings.Instance and Settings.Instance, and both must be usable by then.
			Instance = new Themes();
		}

		public static Themes Instance { get; private set; }

		public Themes()
		{
			this.InitializeComponent();
			// Must follow InitializeComponent, because InitActive writes to the named checkboxes
			// and images that the XAML creates.
			InitActive();
		}

		private void InitActive()
		{
			// Only the exact string "1" ticks the box; any other stored value, null included,
			// leaves it unticked.
			CheckBoxUseCleartype.IsChecked = StartSettings.Instance.UseCleartype == "1";
			string active = Einstellungen.Settings.Instance.ThemeSelected;
			// A null or empty selection is shown as Blue, in line with the plain-checkbox handler,
			// which treats "" as Blue.
			if(string.IsNullOrEmpty(active))
			{
				active = "Blue";
			}

			// Each colour marker is visible for both its normal and its plain variant; for an
			// unknown name all five markers stay collapsed.
			ImageActiveBlue.Visibility = active == "Blue" || active == "BluePlain" ? Visibility.Visible : Visibility.Collapsed;
			ImageActivePink.Visibility = active == "Pink" || active == "PinkPlain" ? Visibility.Visible : Visibility.Collapsed;
			ImageActiveOrange.Visibility = active == "Orange" || active == "OrangePlain" ? Visibility.Visible : Visibility.Collapsed;
			ImageActiveGreen.Visibility = active == "Green" || active == "GreenPlain" ? Visibility.Visible : Visibility.Collapsed;
			ImageActiveBlack.Visibility = active == "Black" || active == "BlackPlain" ? Visibility.Visible : Visibility.Collapsed;
			// The checkbox is derived from the stored name, which brings it back in step after the
			// click handler has flipped the theme.
			CheckBoxUsePlainTheme.IsChecked = (active == "BluePlain" || active == "PinkPlain" || active == "OrangePlain" || active == "GreenPlain" || active == "BlackPlain");

			// Net result of the four checks below: OldTheme Black with active Orange gives true,
			// OldTheme Blue with active BlackPlain gives true, and Black to BlackPlain or Blue to
			// Pink gives false.
			if(OldTheme == "BlackPlain" || OldTheme == "Black")
			{
				if(active == "BlackPlain" || active == "Black")
				{
					NeustartFordern = false;
					return;
				}
			}

			if(OldTheme == "BlackPlain" || OldTheme == "Black")
			{
				if(active != "BlackPlain" || active != "Black")
				{
					NeustartFordern = true;
					return;
				}
			}

			if(OldTheme != "BlackPlain" || OldTheme != "Black")
			{
				if(active == "BlackPlain" || active == "Black")
				{
					NeustartFordern = true;
					return;
				}
			}

			if(OldTheme != "BlackPlain" || OldTheme != "Black")
			{
				if(active != "BlackPlain" || active != "Black")
				{
					NeustartFordern = false;
					return;
				}
			}
		}

		private void CheckBoxUseCleartype_Click(object sender, RoutedEventArgs e)
		{
			// IsChecked has already toggled when Click fires; only true stores "1", so an
			// indeterminate box stores "0".
			if(CheckBoxUseCleartype.IsChecked == true)
			{
				StartSettings.Instance.UseCleartype = "1";
			}else
			{
				StartSettings.Instance.UseCleartype = "0";
			}
		}

		/// <summary>
		/// Ignores the checkbox's new state and flips the stored theme between its normal and plain
		/// variant, e.g. Pink becomes PinkPlain and GreenPlain becomes Green; InitActive then
		/// resets the checkbox from the result. A null or unknown name matches no branch, so
		/// nothing changes.
		/// </summary>
		private void CheckBoxUsePlainTheme_Click(object sender, RoutedEventArgs e)
		{
			// The empty string counts as Blue, as it does in InitActive.
			if(Einstellungen.Settings.Instance.ThemeSelected == "Blue" || Einstellungen.Settings.Instance.ThemeSelected == "")
			{
				Einstellungen.Settings.Instance.ThemeSelected = "BluePlain";
				// Clearing first drops the entries of the current theme before Source loads the
				// new file, so that no entry of the previous theme stays behind.
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/BluePlain.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}
			if(Einstellungen.Settings.Instance.ThemeSelected == "Pink")
			{
				Einstellungen.Settings.Instance.ThemeSelected = "PinkPlain";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/PinkPlain.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}
			if(Einstellungen.Settings.Instance.ThemeSelected == "Orange")
			{
				Einstellungen.Settings.Instance.ThemeSelected = "OrangePlain";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/OrangePlain.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}
			if(Einstellungen.Settings.Instance.ThemeSelected == "Green")
			{
				Einstellungen.Settings.Instance.ThemeSelected = "GreenPlain";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/GreenPlain.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}
			if(Einstellungen.Settings.Instance.ThemeSelected == "Black")
			{
				Einstellungen.Settings.Instance.ThemeSelected = "BlackPlain";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/BlackPlain.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}

			// Reached only when the name was not a normal variant, since every branch above
			// returns.
			if(Einstellungen.Settings.Instance.ThemeSelected == "BluePlain")
			{
				Einstellungen.Settings.Instance.ThemeSelected = "Blue";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/Blue.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}
			if(Einstellungen.Settings.Instance.ThemeSelected == "PinkPlain")
			{
				Einstellungen.Settings.Instance.ThemeSelected = "Pink";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/Pink.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}
			if(Einstellungen.Settings.Instance.ThemeSelected == "OrangePlain")
			{
				Einstellungen.Settings.Instance.ThemeSelected = "Orange";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/Orange.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}
			if(Einstellungen.Settings.Instance.ThemeSelected == "GreenPlain")
			{
				Einstellungen.Settings.Instance.ThemeSelected = "Green";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/Green.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}
			if(Einstellungen.Settings.Instance.ThemeSelected == "BlackPlain")
			{
				Einstellungen.Settings.Instance.ThemeSelected = "Black";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/Black.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}
		}

		/// <summary>
		/// Each colour button follows one pattern: a box that is exactly false selects the normal
		/// file, while a checked or indeterminate box selects the plain one; InitActive then
		/// updates the markers and NeustartFordern.
		/// </summary>
		private void ButtonBlau_Click(object sender, RoutedEventArgs e)
		{
			if(CheckBoxUsePlainTheme.IsChecked == false)
			{
				Einstellungen.Settings.Instance.ThemeSelected = "Blue";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/Blue.xaml", UriKind.RelativeOrAbsolute);
			}else
			{
				Einstellungen.Settings.Instance.ThemeSelected = "BluePlain";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/BluePlain.xaml", UriKind.RelativeOrAbsolute);
			}
			InitActive();
		}

		private void ButtonPink_Click(object sender, RoutedEventArgs e)
		{
			if(CheckBoxUsePlainTheme.IsChecked == false)
			{
				Einstellungen.Settings.Instance.ThemeSelected = "Pink";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/Pink.xaml", UriKind.RelativeOrAbsolute);
			}else
			{
				Einstellungen.Settings.Instance.ThemeSelected = "PinkPlain";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/PinkPlain.xaml", UriKind.RelativeOrAbsolute);
			}
			InitActive();
		}

		private void ButtonOrange_Click(object sender, RoutedEventArgs e)
		{
			if(CheckBoxUsePlainTheme.IsChecked == false)
			{
				Einstellungen.Settings.Instance.ThemeSelected = "Orange";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/Orange.xaml", UriKind.RelativeOrAbsolute);
			}else
			{
				Einstellungen.Settings.Instance.ThemeSelected = "OrangePlain";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/OrangePlain.xaml", UriKind.RelativeOrAbsolute);
			}
			InitActive();
		}

		private void ButtonGreen_Click(object sender, RoutedEventArgs e)
		{
			if(CheckBoxUsePlainTheme.IsChecked == false)
			{
				Einstellungen.Settings.Instance.ThemeSelected = "Green";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/Green.xaml", UriKind.RelativeOrAbsolute);
			}else
			{
				Einstellungen.Settings.Instance.ThemeSelected = "GreenPlain";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/GreenPlain.xaml", UriKind.RelativeOrAbsolute);
			}
			InitActive();
		}

		/// <summary>
		/// Makes the same choice as the other colour buttons, written with an early return instead
		/// of an else branch.
		/// </summary>
		private void ButtonBlack_Click(object sender, RoutedEventArgs e)
		{
			if(CheckBoxUsePlainTheme.IsChecked == false)
			{
				Einstellungen.Settings.Instance.ThemeSelected = "Black";
				Application.Current.Resources.Clear();
				Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/Black.xaml", UriKind.RelativeOrAbsolute);
				InitActive();
				return;
			}
			Einstellungen.Settings.Instance.ThemeSelected = "BlackPlain";
			Application.Current.Resources.Clear();
			Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/BlackPlain.xaml", UriKind.RelativeOrAbsolute);
			InitActive();
		}
	}
}
