/*
 * Reads, overwrites and deletes a text file in the process's current working directory, used for
 * the JSON settings file. readtxt returns the text only when it contains "Company". It returns
 * null when the file lacks that word, or when the file is missing, after first creating it empty.
 * If reading or JSON parsing throws, it empties the file and returns an empty string. writetxt
 * replaces the content of an existing file only, and deletetxt removes the file if present; both
 * report through fixed return strings rather than exceptions.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using NLog;
using ServiceSRAPP.Entity;

namespace ServiceSRAPP.Procesos
{

    public class FileTool
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        public String readtxt(String archive)
        {
            String actualDirectory = "";
            actualDirectory = Directory.GetCurrentDirectory();

            try
            {
                // The path is built by joining with a backslash, so archive is resolved against
                // the working directory, not the assembly's folder.
                String fileLocation = actualDirectory + "\\" + archive;
                if (!Directory.Exists(actualDirectory)) { Directory.CreateDirectory(actualDirectory); }
                if (File.Exists(fileLocation))
                {
                    try
                    {
                        using (StreamReader file = new StreamReader(fileLocation))
                        {
                            String dataResponse = file.ReadToEnd();
                            Console.WriteLine(dataResponse);
                            // JSON that cannot become an Info throws here and falls to the catch
                            // below, which wipes the file; the parsed object is not returned.
                            Info configuracion = JsonConvert.DeserializeObject<Info>(dataResponse.ToString());


                            if (dataResponse.ToString().Contains("Company"))
                            {
                                return dataResponse.ToString();
                            }
                            else
                            {
                                return null;
                            }
                        }
                        
                    }
                    catch (Exception)
                    {
                        writetxt(archive, "");
                        return "";
                    }

                }
                else
                {
                    // A missing file is created empty so that a later writetxt, which only writes
                    // to files that already exist, can fill it.
                    using (FileStream fs = File.Create(fileLocation)) { fs.Close(); }
                    return null;
                }
            }
            catch (IOException e)
            {
                return null;
            }
        }
        public String writetxt(String archive, String text)
        {
            String validation = string.Empty;
            String actualDirectory = "";
            actualDirectory = Directory.GetCurrentDirectory();
            try
            {
                String fileLocation = actualDirectory + "\\" + archive;
                if (!Directory.Exists(actualDirectory)) { Directory.CreateDirectory(actualDirectory); }
                if (File.Exists(fileLocation))
                {
                    // Truncating first and then appending leaves only the new text, the same as
                    // overwriting.
                    File.WriteAllText(fileLocation, string.Empty);
                    using (StreamWriter writer = new StreamWriter(fileLocation, true))
                    {
                        writer.Write(text);
                        writer.Close();
                    }
                }

            }
            catch (IOException e)
            {
                // Both the success path and this IOException path return an empty string.
                return "";
            }
            return validation;
        }
        public String deletetxt(String archive)
        {

            String actualDirectory = Directory.GetCurrentDirectory();
            try
            {
                String fileLocation = actualDirectory + "\\" + archive;
                if (!Directory.Exists(actualDirectory)) { Directory.CreateDirectory(actualDirectory); }
                if (File.Exists(fileLocation)) { File.Delete(fileLocation); }
                // Returns "OK" whether or not the file existed, and also when deletion throws.
                return "OK";


            }
            catch (Exception e)
            {
                return "OK";
            }
        }
    }
}
