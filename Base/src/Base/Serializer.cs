/*
 * Saves an object as XML in a file under a directory of the user's isolated storage for the
 * application, and reads it back. Serialize empties the directory's files before writing, so the
 * directory keeps only the newest file. Both operations run their body through ExceptionHandler
 * wrappers whose failure handler deletes the directory's files. Deserialize yields null when the
 * directory or the file does not exist.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace Base
{
    public class Serializer
    {
    	// Serialize datas in a file, in isolated storage
        public IsolatedStorageFile GetIsolatedStore()
        {
            // power storage for the current user and application
            return IsolatedStorageFile.GetUserStoreForApplication();
        }
        
        public void Serialize(Object a_object, string a_directory, string a_fileName)
        {
            using (IsolatedStorageFile storage = GetIsolatedStore())
            {
            	ExceptionHandler.TRY_CATCH(
            				new ExceptionHandler.TRY(() => 
            				{
				                if (storage.DirectoryExists(a_directory))
				                {
				                	// Deletes the directory's files first (likely not empty) 
				                    DeleteState(storage, a_directory);
				                }
				                else
				                {
				                    storage.CreateDirectory(a_directory);
				                }
				
				                using (IsolatedStorageFileStream fileStream = storage.CreateFile(a_directory + "\\" + a_fileName))
				                {
				                	// Convert the class instance to a stream
				                    using (StreamWriter writer = new StreamWriter(fileStream))
				                    {
				                        // The serializer is built from the object's runtime type,
				                        // so Deserialize must be given that same type to read the
				                        // file back.
				                        XmlSerializer serializer = new XmlSerializer(a_object.GetType());
				                        serializer.Serialize(writer, a_object);
				                    }
				                }
            				}),
            				new ExceptionHandler.CATCH((System.Exception a_x) => 
            				{
            					// On any failure the directory's files are deleted, including a
            					// file left half written, so a later Deserialize finds no file and
            					// returns null.
            					DeleteState(storage, a_directory);
            				}),
            				"");

            }
        }

        public Object Deserialize(Type a_type, string a_directory, string a_fileName)
        {
        	// Default return
            Object buffer = null;
            using(IsolatedStorageFile storage = GetIsolatedStore())
            {
                // make sure that the file already exists
                if (storage.DirectoryExists(a_directory))
                {
                	buffer = ExceptionHandler.TRY_OBJECT_CATCH(
	            					new ExceptionHandler.TRY_OBJECT(() => 
								    {
	                                    if (storage.FileExists(a_directory + "\\" + a_fileName))
	                                    { 
	                                    	using (IsolatedStorageFileStream fileStream = storage.OpenFile(a_directory + "\\" + a_fileName, FileMode.Open, FileAccess.Read))
		                                    {
		                                    	// Reload serialized class instance state from the storage
		                                        XmlSerializer serializer = new XmlSerializer(a_type);
		                                        return serializer.Deserialize(fileStream);
		                                    }
	                                    }
        								return null;
        							}),
	            					new ExceptionHandler.CATCH((System.Exception a_x) => 
	            					{
	            						// A file that cannot be read or parsed is deleted along
	            						// with the rest of the directory's files, so a later call
	            						// finds no file and returns null.
	            						DeleteState(storage, a_directory);
	            					}),
	            					"");
                }
            }
            return buffer;
        }

        // Deletes the files of a directory
        private void DeleteState(IsolatedStorageFile storage, string a_directory)
        {
            // The names come back without the directory, hence the Path.Combine below. Only files
            // are removed; subdirectories and the directory itself stay.
            string[] filenames = storage.GetFileNames(a_directory + "\\" + "*");
            foreach (string filename in filenames)
            {
                storage.DeleteFile(System.IO.Path.Combine(a_directory, filename));
            }
        }
    }
}
