/*
 * Loads a tab-separated phrases file into a translation tree: ISO639p2Language holds one
 * ISO639p2Product per language code, and each product holds ISO639p2Record key/phrase pairs. The
 * static constructor fixes the folder under the common documents folder and the phrases file
 * inside it. DeserializeCollection rebuilds Translations from that file, or from a given one, and
 * reports success only through its return value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;



namespace SyveNia
    {
    /// <summary>
    /// One key/phrase pair; XmlAttribute makes both serialize as attributes when written with
    /// XmlSerializer.
    /// </summary>
    [Serializable]
    public class ISO639p2Record
        {
        [XmlAttribute]
        public string Key { get; set; }
        [XmlAttribute]
        public string Phrase { get; set; }

        public ISO639p2Record()
            {

            }
        }
    [Serializable]

    public class ISO639p2Product
        {
        /// <summary>
        /// The language code taken from a header column.
        /// </summary>
        public string Code { get; set; }
        public List<ISO639p2Record> Phrases { get; set; } = new List<ISO639p2Record>();
        public ISO639p2Product()
            {

            }
        }
    public class ISO639p2Language
        {

        /// <summary>
        /// Products follow header column order, so column i of a data row belongs to Language[i -
        /// 1].
        /// </summary>
        public List<ISO639p2Product> Language { get; set; } = new List<ISO639p2Product>();
        public ISO639p2Language()
            {

            }
        }
    public class ISO639p3Model
        {
        static readonly string platformPath;
        static readonly string path;
        static readonly string pathName;

        /// <summary>
        /// An instance property over a static value, so every new ISO639p3Model gives the same
        /// folder.
        /// </summary>
        public string Path { get { return path; } }
        string PathName { get { return pathName; } }
        public ISO639p2Language Translations { get; set; } = new ISO639p2Language();

        /// <summary>
        /// The first line is a header: column 0 is skipped and each later column adds a language
        /// code. Each following line gives the key in column 0 and one phrase per language. For
        /// example, header "Key\tENG\tDEU" and row "Stop\tStop\tHalt" add key "Stop" to both
        /// languages. A fileName reads that file instead of the phrases file.
        /// </summary>
        internal bool DeserializeCollection(string fileName = null)
            {
            bool retCode = false;
            try
                {
                

                List<string> values = new List<string>();
                // Without an argument the fixed phrases file under Path is read.
                fileName = fileName ?? pathName;
                if(File.Exists(fileName))
                    {
                    // All lines are read before parsing, so the file is closed before Translations
                    // is touched.
                    using(var reader = File.OpenText(fileName))
                        {
                        string fileText = "";
                        while((fileText = reader.ReadLine()) != null)
                            values.Add(fileText);
                        }
                    List<string[]> things = new List<string[]>();
                    foreach(string m in values)
                        {
                        things.Add(m.Split('\t'));
                        }

                    // Translations is replaced only after the file was read, so a missing file or
                    // a read failure keeps the previous content.
                    Translations = new ISO639p2Language();
                    bool firstLine = true;
                    foreach(string[] t in things)
                        {
                        if(firstLine)
                            {
                            firstLine = false;
                            // A header with one column adds no languages, and any later row with
                            // two or more columns then throws.
                            if(t.Length > 1)
                                {
                                for(int i = 1; i < t.Length; i++)
                                    {
                                    Translations.Language.Add(new ISO639p2Product() { Code = t[i] });
                                    }
                                }
                            continue;
                            }
                        else
                            {
                            // A blank line splits into one empty field and adds nothing; a short
                            // row leaves later languages without that key, and a row longer than
                            // the header throws on Language[i - 1].
                            for(int i = 1; i < t.Length; i++)
                                {
                                Translations.Language[i - 1].Phrases.Add(new ISO639p2Record() { Key = t[0], Phrase = t[i] });
                                }
                            }
                        }
                    retCode = true;
                    }
                }
            catch(Exception e)
                {
                // The exception is only written to the console; the method returns false and
                // Translations may hold the rows read before the failure.
                Console.WriteLine(e.ToString());

                }

            return retCode;
            }
        /// <summary>
        /// The file ends up as &lt;CommonDocuments&gt;\SyveNia\ISO639-3\FL-DPI Phrases.txt, using
        /// the platform separator.
        /// </summary>
        static ISO639p3Model()
            {
            platformPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            path = platformPath + System.IO.Path.DirectorySeparatorChar + "SyveNia" + System.IO.Path.DirectorySeparatorChar + "ISO639-3";
            pathName = path + System.IO.Path.DirectorySeparatorChar + "FL-DPI Phrases.txt";
            }
        }
    }
