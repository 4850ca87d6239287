/*
 * Stages every .wav under the working directory into one flat temp folder, then copies the
 * matching .vag files into a sibling XSound_VAG tree that mirrors the original subfolders.
 * copyWavs walks the tree through parseDir and fills m_table. copyVags reads that map back, so
 * both must run on the same instance, with copyWavs first.
 */
using System.IO;
using System.Collections;
using System;

namespace VagTool
{
	internal class Program
	{
		/// <summary>
		/// Maps each wav's path relative to the source root, such as sub\a.wav, to its file name
		/// inside the temp folder.
		/// </summary>
		private Hashtable m_table;
		private string m_sTempFolder;
		private string m_sTempFolderName;
		private string m_sSrcPath;
		private string m_sDestPath;
		private int m_nUniqueID;

		public Program ()
		{
			m_table = new Hashtable ();
			m_sTempFolderName = "temp_folder";

			m_sSrcPath = Environment.CurrentDirectory;
			m_sTempFolder = string.Format ("{0}\\{1}\\", m_sSrcPath, m_sTempFolderName);
			// For a working directory C:\x\snd this resolves to C:\x\XSound_VAG\.
			m_sDestPath = Path.GetFullPath (m_sSrcPath + "\\..\\XSound_VAG\\");
			m_nUniqueID = 0;
		}

		public void copyWavs()
		{  
			createTempFolder();

			Console.WriteLine ("copying wavs ...");
			copyFiles();

			Console.WriteLine ();
			Console.WriteLine ("OK");
		}

		public void copyVags()
		{  
			Console.WriteLine ("copying vags ...");
			copyBack();
			removeTempFolder();

			Console.WriteLine ();
			Console.WriteLine ("OK");
		}

		private void createTempFolder()
		{
			// Clearing first keeps files from an earlier run from clashing with this run's names.
			removeTempFolder();
			Directory.CreateDirectory (m_sTempFolder);
		}

		private void removeTempFolder()
		{
			if (Directory.Exists (m_sTempFolder))
			{
				Directory.Delete (m_sTempFolder, true);
			}
		}

		private void copyFiles()
		{
			m_table.Clear ();

			parseDir (m_sSrcPath, "");
		}

		private void parseDir(string sFullPath, string sRelativePath)
		{
			Console.WriteLine ();
			Console.WriteLine ("processing directory {0}", sFullPath);

			DirectoryInfo di = new DirectoryInfo(sFullPath);

			// copy wavs in this directory
			FileSystemInfo[] afsi = di.GetFileSystemInfos("*.wav");
			Console.WriteLine ("{0} wavs found", afsi.Length);

			foreach (FileSystemInfo fsi in afsi)
			{
				// This path is relative, so File.Copy finds the source only while the current
				// directory is still m_sSrcPath.
				string sSrcFile = string.Format("{0}{1}", sRelativePath, fsi.Name);
				string tempFilename = fsi.Name;
				// Names over 20 characters, and names already taken in the flat temp folder by a
				// wav from another directory, get a counter name instead.
				if (tempFilename.Length > 20){
					tempFilename = getUniqueFilename();
				}
				string sTempFile = m_sTempFolder + tempFilename;
				if (File.Exists (sTempFile)) {
					tempFilename = getUniqueFilename();
				}
				File.Copy (sSrcFile, m_sTempFolder + tempFilename, false);
				Console.Write (".");

				m_table.Add (sSrcFile, tempFilename);
			}

			// parse subdirs
			DirectoryInfo[] adi = di.GetDirectories();
			foreach (DirectoryInfo subdi in adi)
			{
				if (subdi.Name == ".svn")
					continue;
				// Skipping the temp folder keeps the staged copies from being walked and copied
				// again.
				if (subdi.Name == m_sTempFolderName)
					continue;

				string sRel = string.Format ("{0}{1}\\", sRelativePath, subdi.Name);
				parseDir (subdi.FullName, sRel);
			}
		}

		private void copyBack()
		{
			Console.WriteLine ("{0} vags will be copied", m_table.Count);

			foreach (DictionaryEntry de in m_table)
			{
				string sWavName = (string)de.Key;
				string sTempName = (string)de.Value;
				// The temp name keeps its .wav, so a.wav is looked up as a.wav.vag.
				string sSrc = m_sTempFolder + sTempName + ".vag";
				string sDest = m_sDestPath + sWavName;
				sDest = Path.ChangeExtension(sDest, ".vag");
				string sDestFolder = Path.GetDirectoryName(sDest);
				if (!Directory.Exists(sDestFolder)){
					Directory.CreateDirectory(sDestFolder);
				}
				// With no single vag, separate left and right files are tried: temp a.wav-L.vag
				// goes to XSound_VAG\sub\aL.vag, and R works the same way. A side that is missing
				// is skipped.
				if (!File.Exists (sSrc)){
					sSrc = m_sTempFolder + sTempName + "-L.vag";
					sDest = m_sDestPath + sWavName;
					sDest = Path.ChangeExtension(sDest, null);
					sDest += "L.vag";
					if (File.Exists (sSrc)){
						File.Copy (sSrc, sDest, true);
					}

					sSrc = m_sTempFolder + sTempName + "-R.vag";
					sDest = m_sDestPath + sWavName;
					sDest = Path.ChangeExtension(sDest, null);
					sDest += "R.vag";
					if (File.Exists (sSrc)){
						File.Copy (sSrc, sDest, true);
					}
				}
				else {
					File.Copy (sSrc, sDest, true);
				}

				Console.Write(".");
			}
		}

		private string getUniqueFilename()
		{
			// The counter is never reset, so names stay distinct across runs: __0.wav, then
			// __1.wav.
			return string.Format ("__{0}.wav", m_nUniqueID++);
		}
	}
}
