/*
 * Copies a file to a uniquely named file in the system temp folder and records each temp path in
 * one static list shared by both classes, so a later CleanTemporaryPaths call deletes them. The
 * print-template subclass also copies same-named .lsp and .lbp companion files beside the temp
 * copy, under the same GUID name.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelleNex.Common
{
	public class CopyFileToTempHandler
	{
		/// <summary>
		/// Shared by all instances and both classes and never cleared, so paths accumulate and each
		/// cleanup call retries all of them.
		/// </summary>
		protected static readonly List<string> Paths = new List<string>();

		public CopyFileToTempHandler(string sourcePath)
		{
			// For a source "a.lst" this gives the temp folder, a new GUID and ".lst"; GetTempPath
			// ends with a separator, so plain concatenation is enough.
			TemporaryPath = System.IO.Path.GetTempPath() + Guid.NewGuid() + System.IO.Path.GetExtension(sourcePath);
			// Recorded even when the source is missing and nothing is copied; cleanup skips files
			// that do not exist.
			Paths.Add(TemporaryPath);

			if (File.Exists(sourcePath))
			{
				File.Copy(sourcePath, TemporaryPath, true);
			}
		}


		public string TemporaryPath { get; private set; }

		public static void CleanTemporaryPaths()
		{
			foreach (var path in Paths)
			{
				try
				{
					if (File.Exists(path))
					{
						File.Delete(path);
					}
				}
				catch (Exception e)
				{
					Logger.Warning("Couldn't delete file.");
					Logger.Warning(e.StackTrace);
				}
			}
		}

	}

	public class DruckVorlagenToTempHandler : CopyFileToTempHandler
	{
		public DruckVorlagenToTempHandler(string sourcePath)
			: base(sourcePath)
		{
			// This check runs only after the base constructor, which has already recorded a temp
			// path.
			if (String.IsNullOrEmpty(sourcePath))
			{
				Logger.Error("Path war null");
				throw new ArgumentException("path darf nicht null oder leer sein");
			}


			// Load LSP if existing
			string companionPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sourcePath),
			                                                      System.IO.Path.GetFileName(System.IO.Path.ChangeExtension(sourcePath, ".lsp")));

			if (File.Exists(companionPath))
			{
				// The companion copies are recorded in Paths too, so CleanTemporaryPaths deletes
				// them.
				File.Copy(companionPath, System.IO.Path.ChangeExtension(TemporaryPath, ".lsp"));
				Paths.Add(System.IO.Path.ChangeExtension(TemporaryPath, ".lsp"));
			}

			//Load LBP if existing
			companionPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sourcePath),
											   System.IO.Path.GetFileName(System.IO.Path.ChangeExtension(sourcePath, ".lbp")));

			if (File.Exists(companionPath))
			{
				File.Copy(companionPath, System.IO.Path.ChangeExtension(TemporaryPath, ".lbp"));
				Paths.Add(System.IO.Path.ChangeExtension(TemporaryPath, ".lbp"));
			}
		}


		/// <summary>
		/// Hides the base method but walks the same list, so either call deletes the same files.
		/// </summary>
		public static new void CleanTemporaryPaths()
		{
			foreach (var path in Paths)
			{
				try
				{
					if (File.Exists(path))
					{
						File.Delete(path);
					}
				}
				catch (Exception e)
				{
					Logger.Warning("Couldn't delete file.");
					Logger.Warning(e.StackTrace);
				}
			}
		}
	}
}
