/*
 * Saves and loads string, byte array or stream data as files in the application's isolated
 * storage. Each call opens its own user store and disposes it when done. Save first creates any
 * missing parent folders through CheckPath, then writes according to the write mode and reports
 * failures as false. Get returns default(T) when the file is missing or a read fails.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace MelraRel.WP7.GameFramework
{
	public class IsolatedStorageHelper
	{
		public static bool Save<T>(string path, T data)
		{
			// The two-argument form always overwrites.
			return Save<T>(path, data, IsolatedStorageWriteMode.Overwrite);
		}
	
		public static bool Save<T>(string path, T data, IsolatedStorageWriteMode writeMode)
		{
			var isSuccess = true;
	        using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
	        {
				// Stops before opening any file when a parent folder cannot be created.
				if(!CheckPath(path, isf))
					return false;
					
				try
				{
					var fm = FileMode.Create;
					switch (writeMode)
					{
						// The existing file is deleted first, so the data replaces it entirely.
						case IsolatedStorageWriteMode.Overwrite:
							if(isf.FileExists(path))
							{
								isf.DeleteFile(path);
							}
							fm = FileMode.Create;
							break;
						// Append never creates a file. A missing file makes Save return false.
						case IsolatedStorageWriteMode.Append:
							if(!isf.FileExists(path))
							{
								return false;
							}
							fm = FileMode.Append;
							break;
						default:
							// This throw is inside the try, so an unknown mode is reported as
							// false rather than thrown to the caller.
							throw new NotSupportedException();
					}
					
					using (var isfs = new IsolatedStorageFileStream(path, fm, FileAccess.Write, isf))
	            	{
						if(typeof(T) == typeof(string))
						{
							using(var streamWriter = new StreamWriter(isfs))
							{
			        			streamWriter.Write(data.ToString());
							}
						}
						else if(typeof(T) == typeof(byte[]))
						{
							var bytes = data as byte[];
			        		isfs.Write(bytes, 0, bytes.Length);
						}
						else if(typeof(Stream).IsAssignableFrom(typeof(T)))
						{
							var stream = data as Stream;
						
							using(var ms = new MemoryStream())
			    			{
			    				var buffer = new byte[4096];
			    				// The copy is rewound first, so the whole stream is written
			    				// whatever its position. A stream that cannot seek throws here,
			    				// and Save returns false.
			    				stream.Seek(0, SeekOrigin.Begin);
			    				while (true)
			    				{
			    					var count = stream.Read(buffer, 0, buffer.Length);
			    					if (count == 0)
			    						break;
			
			    					ms.Write(buffer, 0, count);
			    				}			
								isfs.Write(ms.ToArray(), 0, (int)ms.Length);
			    			}
						}
			    	}
				}
				catch
				{
					isSuccess = false;
				}
			}
			
			return isSuccess;
		}
	
		public static T Get<T>(string path)
		{
			T data;
	        using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
	        {
				// A missing file is not an error: the caller gets default(T).
				if(!isf.FileExists(path))
				{
					data = default(T);
					return data;
				}
				
				var result = default(object);
				try
				{
					if(typeof(T) == typeof(string))
					{
						using (var isfs = new IsolatedStorageFileStream(path, FileMode.Open, FileAccess.Read, isf))
	                	{			
							using(var sr = new StreamReader(isfs))
							{       
			       				result = sr.ReadToEnd();
			       			}
						}
					}
					else if(typeof(T) == typeof(byte[]))
					{
						using (var isfs = new IsolatedStorageFileStream(path, FileMode.Open, FileAccess.Read, isf))
	                	{
							using(var ms = new MemoryStream())
			    			{
			    				var buffer = new byte[4096];
			    				while (true)
			    				{
			    					var count = isfs.Read(buffer, 0, buffer.Length);
			    					if (count == 0)
			    						break;
			
			    					ms.Write(buffer, 0, count);
			    				}
			    				
								result = ms.ToArray();
			    			}
			    		}
					}
					else if(typeof(T) == typeof(Stream))
					{
						// The stream is returned unread and is not disposed by this method.
						result = new IsolatedStorageFileStream(path, FileMode.Open, FileAccess.Read, isf);
					}
				}
				catch
				{
				}
				data = (T)result;
			}
			
			return data;
		}
		
		private static bool CheckPath(string path, IsolatedStorageFile isf)
		{
			var result = true;
			
			var currentPath = "";
			// Example: "scores\classic\best.txt" creates "scores", then "scores\classic". The last
			// segment is treated as the file name and skipped, and empty segments from doubled
			// separators are ignored.
			var allPaths = path.Split(new char[]{Path.DirectorySeparatorChar});
			if(allPaths.Length > 0)
			{
				try
				{
					for(var i = 0; i < allPaths.Length - 1; i++)
					{
						if(!string.IsNullOrEmpty(allPaths[i]))
						{
							if(string.IsNullOrEmpty(currentPath))
							{
								currentPath += allPaths[i];
							}
							else
							{
								currentPath += Path.DirectorySeparatorChar + allPaths[i];
							}
							if(!isf.DirectoryExists(currentPath))
							{
								isf.CreateDirectory(currentPath);
							}
						}
					}
				}
				catch
				{
					result = false;
				}
			}
			
			return result;
		}

	}
}
