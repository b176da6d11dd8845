// Stand-in for the CAB extraction library: extraction is handed on to the cabextract program
// (Debian package cabextract), which must be on the PATH.
using System;
using System.Diagnostics;
using System.IO;

namespace CabLib
{
    public class Extract
    {
        /// <summary>Unpacks every file of cabFile into targetDir, keeping the folders stored in the cabinet.</summary>
        public void ExtractFile(string cabFile, string targetDir)
        {
            cabFile = LocalPath(cabFile);
            targetDir = LocalPath(targetDir);
            if (!File.Exists(cabFile))
                throw new FileNotFoundException("Cabinet file not found.", cabFile);
            Directory.CreateDirectory(targetDir);

            ProcessStartInfo info = new ProcessStartInfo("cabextract", "-q -d " + Quote(targetDir) + " " + Quote(cabFile));
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardError = true;
            using (Process p = Process.Start(info))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new IOException("Extracting " + cabFile + " failed: " + err.Trim());
            }
        }

        // The callers build paths with Windows separators; on Unix they are turned into '/'.
        private static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\"", "\\\"") + "\"";
        }
    }
}
