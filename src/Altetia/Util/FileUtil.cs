/*
 * File-system helpers over System.IO that check for existence first and act only when needed.
 * CreateFileIfNotExist creates missing parent folders before making an empty file, and the delete
 * helpers do nothing when the target is absent or, for directories, not empty.
 */
using System.IO;


namespace Altetia.Util
{
	public static class FileUtil
	{
		public static bool CreateDirectoryIfNotExist(string path)
		{
			if (!Directory.Exists(path))
			{
               Directory.CreateDirectory(path);
	           // Returns true only when the directory was created by this call.
	           return true; 
           }
           
           return false;
		}
		
		public static string CreateFileIfNotExist(string path)
		{
			if (!File.Exists(path))
			{
               string directory = Path.GetDirectoryName(path);
               // GetDirectoryName gives an empty result for a bare name like "a.txt", so the file
               // is created in the working directory without a folder step.
               if (!string.IsNullOrEmpty(directory))
               {
                   CreateDirectoryIfNotExist(directory);
               }
               FileStream fs = File.Create(path);
               // Closed immediately so the new empty file is not left open.
               fs.Close();
           }
           
           return path;
		}
		
		public static void DeleteFileIfExists(string path)
		{
			if (File.Exists(path))
			{
               File.Delete(path);
           }
		}
		
		public static void DeleteDirectoryIfEmpty(string path)
		{
			// Deletes only a directory with no files and no subdirectories.
			if (Directory.Exists(path) && Directory.GetFiles(path).Length <= 0 && Directory.GetDirectories(path).Length <= 0) 
			{
               Directory.Delete(path);
           }
		}
	}
}
