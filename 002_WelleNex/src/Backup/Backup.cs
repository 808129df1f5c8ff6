/*
 * Builds zip backups of the application's data and settings, including the folders of Mandanten
 * that work on a network path, and restores them in two steps. For a backup, the listed folders
 * and files are copied into a temp folder under the application root, networked Mandant folders
 * are added as "network" plus internal name, and the temp folder is zipped and then deleted. For a
 * restore, RestorePreparation extracts an archive into the restore temp folder and returns
 * instruction entries built from its settings; Restore then runs the chosen entries against those
 * extracted files. Pfad.Root is global state that is swapped during copying and put back
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using WelleNex.Common;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using WelleNex._Resources.Languages;
using Microsoft.Win32;

namespace WelleNex.Backup
{
	public static class Backup
	{
		#region Enums

		public enum LocationType
		{
			Lokal,
			Netzwerk
		}

		public enum BackupAndRestoreType
		{
			Daten,
			Druckvorlagen,
			Mandant
		}

		#endregion

		#region Properties

		/// <summary>
		/// Recomputed from the current date on every read, so two reads on either side of midnight
		/// give different names.
		/// </summary>
		public static string BackupFileName
		{
			get
			{
				return "KingBill-Sicherung_" + DateTime.Now.ToString("yyyy_MM_dd") + ".zip";
			}
		}

		private static string GetZipPath(string folderPath)
		{
			return Path.Combine(folderPath, BackupFileName);
		}

		/// <summary>
		/// One restorable item of an extracted archive; Location and Type decide which copy routine
		/// DoInstruction runs and where it writes.
		/// </summary>
		public class BackupAndRestoreInstructionEntry
		{
			#region Properties 

			public LocationType Location { get; private set; }

			public BackupAndRestoreType Type { get; private set; }

			public string MandantenName { get; private set; }

			public bool IsSelected { get; set; }

			#endregion

			#region Constructor

			/// <summary>
			/// Entry for one Mandant; Type is always Mandant here, and the name is used only for
			/// the display text.
			/// </summary>
			public BackupAndRestoreInstructionEntry(LocationType location, string mandantenName)
			{
				this.Location = location;
				this.MandantenName = mandantenName;
				this.Type = BackupAndRestoreType.Mandant;
			}

			/// <summary>
			/// MandantenName stays null here, which is harmless because GetTypeString reads it only
			/// for the Mandant type.
			/// </summary>
			public BackupAndRestoreInstructionEntry(LocationType location, BackupAndRestoreType type)
			{
				this.Location = location;
				this.Type = type;
			}

			#endregion

			#region Methods

			private string GetTypeString(BackupAndRestoreType type)
			{
				switch (type)
				{
					case BackupAndRestoreType.Daten:
						return Strings.DATEN;
					case BackupAndRestoreType.Druckvorlagen:
						return Strings.DRUCKVORLAGEN;
					case BackupAndRestoreType.Mandant:
						return String.Format(Strings.MANDANT_X, this.MandantenName);
					default:
						throw new ArgumentException();
				}
			}

			/// <summary>
			/// Copies the data folders and settings files from the extracted root back to their
			/// live places; for a network entry, network-dependent items go to the same relative
			/// place under the network path from the archive's settings.ini. A denied access on one
			/// item is logged and the rest continue; any other exception ends the method and is
			/// logged by DoInstruction.
			/// </summary>
			private void DoCopyOfTypeDaten(string fromRoot)
			{
				var settingsPathFrom = Path.Combine(fromRoot, Paths.SettingsDatei.Name);

				var networkPathFrom = "";

				// Only a network restore reads the path; for a local restore it stays empty and is
				// never used.
				if (Location == LocationType.Netzwerk)
				{
					var iniReader = new IniReader(settingsPathFrom);

					networkPathFrom = iniReader.GetSetting("Network", "Path");
				}

				// Folders missing from the archive are skipped rather than failing the copy.
				foreach (var ordner in foldersWithoutReportOrdner.Where(pfad => Directory.Exists(pfad.GetPathWithAnotherRoot(fromRoot))))
				{
					try
					{
						if (Location == LocationType.Lokal)
						{
							DirectoryCopy.Copy(ordner.GetPathWithAnotherRoot(fromRoot), ordner.AbsoluterPfad, true);
						}
						if (Location == LocationType.Netzwerk)
						{
							DirectoryCopy.Copy(ordner.GetPathWithAnotherRoot(fromRoot), ordner.IsNetworkDependent() ? ordner.GetPathWithAnotherRoot(networkPathFrom) : ordner.AbsoluterPfad, true);
						}
					}
					catch (UnauthorizedAccessException e)
					{
						Logger.Warning(e.ToString());
					}
				}

				foreach (var datei in files.Where(pfad => File.Exists(pfad.GetPathWithAnotherRoot(fromRoot))))
				{
					try
					{
						if (Location == LocationType.Lokal)
						{
							File.Copy(datei.GetPathWithAnotherRoot(fromRoot), datei.AbsoluterPfad, true);
						}
						if (Location == LocationType.Netzwerk)
						{
							File.Copy(datei.GetPathWithAnotherRoot(fromRoot), datei.IsNetworkDependent() ? datei.GetPathWithAnotherRoot(networkPathFrom) : datei.AbsoluterPfad, true);
						}
					}
					catch (UnauthorizedAccessException e)
					{
						Logger.Warning(e.ToString());
					}
				}
			}

			/// <summary>
			/// The network reports folder is copied unconditionally; if the archive lacks it the
			/// copy throws, the local reports folder is not copied either, and DoInstruction logs
			/// the failure.
			/// </summary>
			private void DoCopyOfTypeDruckvorlagen(string fromRoot)
			{
				DirectoryCopy.Copy(Paths.ReportsOrdnerNetzwerk.GetPathWithAnotherRoot(fromRoot), Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, true);
				if (Directory.Exists(Paths.ReportsOrdnerLokal.GetPathWithAnotherRoot(fromRoot)))
				{
					DirectoryCopy.Copy(Paths.ReportsOrdnerLokal.GetPathWithAnotherRoot(fromRoot), Paths.ReportsOrdnerLokal.AbsoluterPfad, true);
				}
			}

			/// <summary>
			/// Copies each networked Mandant's "network"+internal-name folder from the archive to
			/// the network path named in the Mandant's own extracted settings.ini.
			/// </summary>
			private void DoCopyOfTypeMandanten(string fromRoot)
			{
				// Mandanten are listed from the archive's extracted settings files, not from the
				// live ones.
				foreach (var mandant in StaticMandantenListe.GetAllMandanten(Paths.SettingsDatei.GetPathWithAnotherRoot(fromRoot), Paths.MandantenSettingsDatei.GetPathWithAnotherRoot(fromRoot)))
				{
					// Only Mandanten that work on a network path are restored here.
					if (mandant.Netzwerk != Strings.JA)
					{
						continue;
					}
					var mandantenInternerName = Mandant.ConvertMandantenNummerToInternerName(mandant.Nummer);

					// Each Mandant's own settings.ini lies in the archive's Mandanten folder under
					// a subfolder named by its Nummer.
					var iniReader = new IniReader(Paths.SettingsDatei.GetPathWithAnotherRoot(Path.Combine(Paths.MandantenOrdner.GetPathWithAnotherRoot(fromRoot), mandant.Nummer)));

					var networkPath = iniReader.GetSetting("Network", "Path");


					// Same folder name that KbBackup writes into the archive for this Mandant.
					var pathFrom = Path.Combine(fromRoot, "network" + mandantenInternerName);

					Netzwerk.CopyToNetworkPath(networkPath, pathFrom);
				}
			}

			/// <summary>
			/// Always reads from the restore temp folder, so RestorePreparation must have extracted
			/// the archive first. Any failure is only logged.
			/// </summary>
			public void DoInstruction()
			{
				try
				{
					if (Type == BackupAndRestoreType.Daten)
					{
						DoCopyOfTypeDaten(Paths.RestoreTempOrdner.AbsoluterPfad);
					}
					if (Type == BackupAndRestoreType.Druckvorlagen)
					{
						DoCopyOfTypeDruckvorlagen(Paths.RestoreTempOrdner.AbsoluterPfad);
					}
					if (Type == BackupAndRestoreType.Mandant)
					{
						DoCopyOfTypeMandanten(Paths.RestoreTempOrdner.AbsoluterPfad);
					}
				}
				catch (Exception e)
				{
					Logger.Warning(e.StackTrace);
				}
			}

			/// <summary>
			/// Display label for the location; an undefined enum value throws.
			/// </summary>
			private string getLocationString(LocationType location)
			{
				switch (location)
				{
					case LocationType.Lokal:
						return Strings.LOKAL;
					case LocationType.Netzwerk:
						return Strings.NETZWERK;
					default:
						throw new ArgumentException();
				}
			}

			/// <summary>
			/// Text made of location label, " - " and type label, with the Mandant name filled into
			/// the Mandant label.
			/// </summary>
			public override string ToString()
			{
				return getLocationString(Location) + " - " + GetTypeString(Type);
			}

			#endregion
		}

		#endregion

		/// <summary>
		/// Folder set restored by a Daten entry; both report folders are left out because a
		/// Druckvorlagen entry restores them separately.
		/// </summary>
		private static readonly Ordner[] foldersWithoutReportOrdner = new[]
		{
		    Paths.ArtikelbilderOrdner,
		    Paths.DatabaseOrdner,
		    Paths.EingangsrechnungenOrdner,
		    Paths.MandantenOrdner,
		    Paths.NewsletterOrdner,
		    Paths.ArtikelOrdner,
		    Paths.TeamworkOrdner,
		    Paths.MitarbeiterBilderOrdner
		};

		/// <summary>
		/// Folder set written into the main archive; together with the files it covers everything
		/// that Daten and Druckvorlagen entries restore.
		/// </summary>
		private static readonly Ordner[] folders = new[]
		{
		    Paths.ArtikelbilderOrdner,
		    Paths.DatabaseOrdner,
		    Paths.EingangsrechnungenOrdner,
		    Paths.MandantenOrdner,
		    Paths.NewsletterOrdner,
		    Paths.ArtikelOrdner,
		    Paths.ReportsOrdnerNetzwerk,
		    Paths.TeamworkOrdner,
		    Paths.ReportsOrdnerLokal,
		    Paths.MitarbeiterBilderOrdner
		};

		/// <summary>
		/// Settings files that are backed up and restored as part of the Daten entry.
		/// </summary>
		private static readonly Datei[] files = new[]
		{
		    Paths.ColumnSettingsDatei,
		    Paths.SettingsDatei,
		    Paths.MandantenSettingsDatei
		};

		/// <summary>
		/// Folders and file that go into the separate second archive made by KnBackup.
		/// </summary>
		private static readonly Ordner[] knFolders = new[]
		{
		    Paths.BriefeOrdner,
		    Paths.TextbausteineOrdner,
		    Paths.VorlagenOrdner
		};

		private static readonly Datei[] knFiles = new[]
		{
		    Paths.BriefdatenDatei
		};

		/// <summary>
		/// Points Pfad.Root at root so that every AbsoluterPfad below resolves there, empties the
		/// temp folder, copies each existing item into it under the same relative layout, then
		/// restores the previous root. Items that do not exist are skipped silently.
		/// </summary>
		private static void CopyKingBillFoldersAndFilesToBackupTempOrdner(Ordner[] wechselOrdner, Datei[] wechselDatei, Ordner tempOrdner, string root)
		{
			var savedPath = Pfad.Root;
			Pfad.Root = root;

			if (tempOrdner.Exists())
			{
				tempOrdner.Delete();
			}
			tempOrdner.Create();

			// Read after the root swap, so the temp folder lies under the given root.
			var buTempEnvironmentPath = tempOrdner.AbsoluterPfad;

			foreach (var ordner in wechselOrdner)
			{
				var path = ordner.AbsoluterPfad;
				if (Directory.Exists(path))
				{
					DirectoryCopy.Copy(path, ordner.GetPathWithAnotherRoot(buTempEnvironmentPath), true);
				}
			}
			foreach (var datei in wechselDatei)
			{
				var path = datei.AbsoluterPfad;
				if (File.Exists(path))
				{
					File.Copy(path, datei.GetPathWithAnotherRoot(buTempEnvironmentPath), true);
				}
			}
			Pfad.Root = savedPath;
		}

		/// <summary>
		/// target is the full path of the main archive; the second archive, if requested, goes into
		/// the same directory under its own dated name. Errors from KnBackup reach the caller,
		/// while KbBackup handles its own.
		/// </summary>
		public static void DoBackup(string target, bool includeKingNotes)
		{
			KbBackup(target);
			if (includeKingNotes)
			{
				KnBackup(Path.GetDirectoryName(target));
			}
		}

		/// <summary>
		/// All failures are shown in a message box and logged, and Pfad.Root is reset in the catch,
		/// so no exception reaches the caller.
		/// </summary>
		private static void KbBackup(string kbTarget)
		{
			var pfadZwischenSpeicher = Pfad.Root;
			try
			{
				CopyKingBillFoldersAndFilesToBackupTempOrdner(folders, files, Paths.BackupTempOrdner, Pfad.AppRoot);

				var targetFile = kbTarget;

				// Mandant folder paths below must resolve under the application root.
				Pfad.Root = Pfad.AppRoot;

				foreach (var mandant in StaticMandantenListe.Mandanten)
				{
					// Only Mandanten that work on a network path are backed up from their network
					// path.
					if (mandant.Netzwerk != Strings.JA)
					{
						continue;
					}

					var mandantenInternerName = Mandant.ConvertMandantenNummerToInternerName(mandant.Nummer);

					var pathMandant = Path.Combine(Paths.MandantenOrdner.AbsoluterPfad, mandant.Nummer);

					CreateFolderIfNotExists(pathMandant);

					var settingsPath = Path.Combine(pathMandant, Paths.SettingsDatei.Name);

					var iniReader = new IniReader(settingsPath);

					var networkPath = iniReader.GetSetting("Network", "Path");

					// The archive folder is named "network" plus the internal name, which
					// DoCopyOfTypeMandanten expects on restore.
					var pathMandantInTemp = Path.Combine(Paths.BackupTempOrdner.AbsoluterPfad, "network" + mandantenInternerName);

					DirectoryCopy.Copy(networkPath, pathMandantInTemp, true);
				}

				// ZipFile.CreateFromDirectory throws if the target file already exists, so an
				// older archive is removed first.
				if (File.Exists(targetFile))
				{
					File.Delete(targetFile);
				}

				ZipFile.CreateFromDirectory(Paths.BackupTempOrdner.AbsoluterPfad, targetFile);

				Pfad.Root = pfadZwischenSpeicher;

				// The temp path is rebased onto AppRoot explicitly, because the root restored just
				// before may point elsewhere.
				DeleteDirectory(Paths.BackupTempOrdner.GetPathWithAnotherRoot(Pfad.AppRoot));
			}
			catch (Exception e)
			{
				Pfad.Root = pfadZwischenSpeicher;
				MessageBox.Show(Strings.KONNTE_BACKUP_NICHT_ERSTELLEN_WINDOWS_FEHLERMELDUNG + e.Message);
				Logger.Error(e.StackTrace);
			}
		}

		/// <summary>
		/// Same steps as KbBackup for the second archive, without a catch, so failures propagate to
		/// the caller.
		/// </summary>
		public static void KnBackup(string knTargetFolder)
		{
			CopyKingBillFoldersAndFilesToBackupTempOrdner(knFolders, knFiles, Paths.KnBackupTempOrdner, Pfad.AppRoot);

			var knTargetFile = KnGetZipPath(knTargetFolder);

			if (File.Exists(knTargetFile))
			{
				File.Delete(knTargetFile);
			}

			ZipFile.CreateFromDirectory(Paths.KnBackupTempOrdner.AbsoluterPfad, knTargetFile);

			DeleteDirectory(Paths.KnBackupTempOrdner.AbsoluterPfad);
		}

		/// <summary>
		/// Deletes a tree bottom-up: file attributes are reset first because File.Delete throws on
		/// read-only files, then subfolders recurse, and the folder is removed only once it is
		/// empty. A missing targetDir throws.
		/// </summary>
		public static void DeleteDirectory(string targetDir)
		{

			var files = Directory.GetFiles(targetDir);
			var dirs = Directory.GetDirectories(targetDir);

			foreach (string file in files)
			{
				File.SetAttributes(file, FileAttributes.Normal);
				File.Delete(file);
			}

			foreach (string dir in dirs)
			{
				DeleteDirectory(dir);
			}
			Directory.Delete(targetDir, false);
		}

		/// <summary>
		/// Returns null when the archive has no settings file or any step throws; otherwise one
		/// Daten entry, one local Druckvorlagen entry and one entry per readable Mandant. For
		/// example, Counter "3" with slot 2 unreadable gives two Mandant entries and four entries
		/// in all.
		/// </summary>
		public static List<BackupAndRestoreInstructionEntry> RestorePreparation(string zipFilePath)
		{
			try
			{
				var list = new List<BackupAndRestoreInstructionEntry>();

				// Extraction fails on files that already exist, so a leftover restore folder is
				// removed first.
				if (Paths.RestoreTempOrdner.Exists())
				{
					Paths.RestoreTempOrdner.Delete();
				}

				System.IO.Compression.ZipFile.ExtractToDirectory(zipFilePath, Paths.RestoreTempOrdner.AbsoluterPfad);

				var settingsFile = Path.Combine(Paths.RestoreTempOrdner.AbsoluterPfad, Paths.SettingsDatei.Name);

				if (!File.Exists(settingsFile))
				{
					return null;
				}
				var iniReader = new IniReader(settingsFile);

				// The Daten entry is a network entry only when [Network] InUse is exactly "1"; any
				// other value or a missing key means local.
				if (iniReader.GetSetting("Network", "InUse") == "1")
				{
					list.Add(new BackupAndRestoreInstructionEntry(LocationType.Netzwerk, BackupAndRestoreType.Daten));
				}
				else
				{
					list.Add(new BackupAndRestoreInstructionEntry(LocationType.Lokal, BackupAndRestoreType.Daten));
				}

				list.Add(new BackupAndRestoreInstructionEntry(LocationType.Lokal, BackupAndRestoreType.Druckvorlagen));


				var mandantenSettingsFile = Path.Combine(Paths.RestoreTempOrdner.AbsoluterPfad, Paths.MandantenSettingsDatei.Name);

				if (File.Exists(mandantenSettingsFile))
				{
					var iniReaderMandant = new IniReader(mandantenSettingsFile);

					var mandantenAnzahlString = iniReaderMandant.GetSetting("General", "Counter");

					// A missing or empty counter means no Mandanten; a non-numeric value throws
					// and makes the method return null.
					var mandantenAnzahlInt = string.IsNullOrEmpty(mandantenAnzahlString) ? 0 : int.Parse(mandantenAnzahlString);

					// Mandant slots are numbered from 1 up to and including the counter.
					for (var i = 1; i <= mandantenAnzahlInt; i++)
					{
						var mandant = Mandant.ReadMandant(mandantenSettingsFile, i);
						if (mandant == null)
						{
							continue;
						}
						list.Add(new BackupAndRestoreInstructionEntry((mandant.Netzwerk == Strings.JA) ? LocationType.Netzwerk : LocationType.Lokal, mandant.Name));
					}
				}
				return list;
			}
			catch (Exception e)
			{
				Logger.Error(e.StackTrace);
				return null;
			}
		}

		/// <summary>
		/// Removes any leftover temp folder, then runs the main backup alone with the backup
		/// folder's path as target.
		/// </summary>
		private static void DoBackupInTemp()
		{
			var targetFolder = Paths.BackupTempOrdner.AbsoluterPfad;

			if (Directory.Exists(targetFolder))
			{
				Directory.Delete(targetFolder, true);
			}
			DoBackup(Paths.BackupOrdner.AbsoluterPfad, false);
		}

		/// <summary>
		/// Runs entries in enumeration order; each entry catches and logs its own failure, so one
		/// failing entry does not stop the rest.
		/// </summary>
		public static void Restore(IEnumerable<BackupAndRestoreInstructionEntry> instructions)
		{
			foreach (var instruction in instructions)
			{
				instruction.DoInstruction();
			}
		}

		/// <summary>
		/// Compacts the Jet database into a temp file through JRO, then copies the result over the
		/// original and removes the temp file. Errors are not caught.
		/// </summary>
		public static void Optimize(string path)
		{
			string dbPath = path;
			string tempPathName = Paths.DatabaseOptimizeTempDatei.AbsoluterPfad;
			// The compaction needs a target that does not exist yet; File.Delete does not throw
			// when the file is absent.
			File.Delete(tempPathName); // Delete old Compact database file (if it exists) 

			string sourceConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
			string targetConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + tempPathName;

			JRO.JetEngine jro = new JRO.JetEngine();
			jro.CompactDatabase(sourceConnection, targetConnection);

			File.Copy(tempPathName, dbPath, true);
			File.Delete(tempPathName);
		}

		/// <summary>
		/// Gathers the database, log and settings files and a copy of the in-use reports folder
		/// into the temp folder, zips it onto the desktop, then deletes the temp folder. Returns
		/// false after logging if any step throws.
		/// </summary>
		public static bool CreateSupportPackage()
		{
			try
			{
				// Starts from an empty temp folder: made first so the delete finds it, then made anew
				// so the files below can be copied into it.
				Paths.BackupTempOrdner.Create();
				DeleteDirectory(Paths.BackupTempOrdner.AbsoluterPfad);
				Paths.BackupTempOrdner.Create();

				var pathsToDatei = new List<string>
				{
					Paths.DatabaseDatei.AbsoluterPfad,
					Paths.LogDatei.AbsoluterPfad,
					Paths.SettingsDatei.AbsoluterPfad
                };
				var pathsToOrdner = new List<string>
				{
					Paths.ReportsInUseOrdner.AbsoluterPfad
				};

				foreach (var path in pathsToDatei)
				{
					if (File.Exists(path))
					{
						// No overwrite is needed because the temp folder was just emptied.
						File.Copy(path, Path.Combine(Paths.BackupTempOrdner.AbsoluterPfad, Path.GetFileName(path)));
					}
				}

				foreach (var path in pathsToOrdner)
				{
					if (Directory.Exists(path))
					{
						var newPath = Path.Combine(Paths.BackupTempOrdner.AbsoluterPfad, Path.GetFileName(path));
						if (!Directory.Exists(newPath))
						{
							Directory.CreateDirectory(newPath);
						}
						DirectoryCopy.Copy(path, newPath, true);

						// Only a copied folder whose path contains "InUse" has files with these
						// extensions removed before zipping.
						if (newPath.Contains("InUse"))
						{
							var extensionToDelete = new List<String>
							{
								".~lst", ".jpg", ".LL", ".lsv", ".lsp"
							};
							Common.FileDeleter.DeleteListOfExtensions(newPath, extensionToDelete);
						}
					}
				}

				// The package keeps a fixed localized name on the desktop, so an older one is
				// replaced.
				var targetPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), Strings.SUPPORTPAKET + ".zip");
				if (File.Exists(targetPath))
				{
					File.Delete(targetPath);
				}

				ZipFile.CreateFromDirectory(Paths.BackupTempOrdner.AbsoluterPfad, targetPath);

				DeleteDirectory(Paths.BackupTempOrdner.AbsoluterPfad);
				return true;
			}
			catch (Exception e)
			{
				Logger.Error("CreateSupportPackage Error: " + e.StackTrace);
				return false;
			}
		}

		private static void CreateFolderIfNotExists(string path)
		{
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}

		#region KingNotes

		public static string KnBackupFileName
		{
			get
			{
				return "KingNotes-Sicherung_" + DateTime.Now.ToString("yyyy_MM_dd") + ".zip";
			}
		}

		private static string KnGetZipPath(string knFolderPath)
		{
			return Path.Combine(knFolderPath, KnBackupFileName);
		}

		/// <summary>
		/// Checks only today's file name, so an archive made on an earlier day gives false.
		/// </summary>
		public static bool KnDoesBackupExist(string knTargetFolder)
		{
			return File.Exists(KnGetZipPath(knTargetFolder));
		}

		#endregion
	}
}
