using System;
using System.IO;
using System.Collections;
using System.Windows;

namespace  WpfApplication16
{
    
    public class AppStringOperations
    {
        public AppStringOperations()
        {
        }



        /// <summary>
        /// Returns null when the file is missing, holds no lines, or cannot be read. Lines that do
        /// not split into exactly two parts are skipped, so "a=b=c" or a blank line adds nothing.
        /// </summary>
        public Hashtable ReadPropertiesFromFileInHashTable(string filePath, char separator)
        {
            // make sure the source file is found
            Hashtable returnValue = null;
            try
            {
                if (File.Exists(filePath))
                {
                    // First, open a StreamReader to read the file
                    string sourceString;
                    // pass the entire input file to the StringReader object; using closes the
                    // reader, also when the read fails
                    using (StreamReader sr = new StreamReader(filePath))
                    {
                        sourceString = sr.ReadToEnd();
                    }


                    // Now, create a StringReader to read from sourceString
                    StringReader sourceReader = new StringReader(sourceString);

                    // holds each line read
                    string aLine;
                    // holds key/value pair
                    string[] aKeyValuePair;

                    // now the main input seperation loop
                    while ((aLine = sourceReader.ReadLine()) != null)
                    {
                        // is the Hashtable initialized?
                        if (returnValue == null)
                        {
                            // The table is only created once a line is read, so an empty file
                            // returns null rather than an empty table.
                            returnValue = new Hashtable();
                        }

                        // expecting a delimited list for each line
                        // break each line into a 
                        // name/pair array of strings
                        aKeyValuePair = aLine.Split(separator);


                        // only exact name/value pairs are taken
                        // NOTE: do not allow duplicate entries
                        if (2 == aKeyValuePair.Length && 
                                       !returnValue.Contains(aKeyValuePair[0]))
                        {
                            // Keys and values are stored untrimmed, and on a duplicate key the
                            // first line wins.
                            returnValue.Add(aKeyValuePair[0], aKeyValuePair[1]);
                        }


                    }
                }
                return returnValue;
            }

            catch (Exception x)
            {
                // A read failure shows a message box and returns null, the same result as a
                // missing file.
                MessageBox.Show(x.Message + AppDefs.NEWLINE + x.StackTrace, AppPrimaryDefs.APPLICATION_NAME + " - " + AppPrimaryDefs.APPLICATION_VERSION);
                return null;
            }
        }

    }
}
