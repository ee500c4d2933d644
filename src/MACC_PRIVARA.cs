/*
 * Holds shared helpers and the application settings. Util turns clipboard text into rows and
 * converts cell values to strings or numbers. ConfigManager keeps the settings in static
 * properties: Load fills them from config.xml in the working directory and Save writes them back,
 * so Load must run before any setting is read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Gartetia
{
    static class Util
    {
        public static string[] ClipboardData
        {
            get
            {
                string text = Clipboard.GetText();
                // Rows are split on "\r\n" only, so a lone "\n" stays inside its row.
                string[] rows = text.Split(new string[] { "\r\n" },
                    StringSplitOptions.None);
                // The last piece of the split is dropped; when the text ends in "\r\n", that piece
                // is the empty remainder. Empty clipboard text splits into one piece, which gives
                // an empty array.
                string[] data = new string[rows.Length - 1];
                string lastTitle;
                if (data.Length == 0) return data;
                
                data[0]=lastTitle = rows[0];
                // A blank row repeats the last non-blank row, e.g. "A\r\n\r\nB\r\n" splits into A,
                // "", B, "" and yields A, A, B.
                for (int i = 1; i < data.Length; i++)
                {
                    if (string.IsNullOrEmpty(rows[i]))
                    {
                        data[i] = lastTitle;
                    }
                    else
                    {
                        lastTitle = rows[i];
                        data[i] = rows[i];
                    }
                }

                return data;
            }
        }

        public static string[] OriginalClipboardData
        {
            get
            {
                string text = Clipboard.GetText();
                string[] rows = text.Split(new string[] { "\r\n" },
                    StringSplitOptions.None);
                // Uses the same split and drops the same last piece as ClipboardData, but blank
                // rows are kept as they are.
                string[] data = new string[rows.Length - 1];

                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = rows[i];
                }

                return data;
            }
        }

        public static string GetString(object obj)
        {
            if (obj == null) return "";
            return obj.ToString();
        }
        /// <summary>
        /// Null, or text that is empty after ToString, gives 0; any other text goes to
        /// double.Parse, which uses the current culture and throws on input that isn't numeric.
        /// </summary>
        public static double GetDouble(object obj)
        {
            if (obj == null) return 0;
            if (string.IsNullOrEmpty(obj.ToString())) return 0;
            return double.Parse(obj.ToString());
        }
    }
    static class ConfigManager
    {
        internal enum SortingOrderEnum { Ascending, Descending};
        internal static SortingOrderEnum SortingOrder { get; set; }
        internal static string AxisXLable { get; set; }
        internal static string AxisYLable { get; set; }
        internal static string ChartTitle { get; set; }
        internal static string[] GcamKeywords { get; set; }
        internal static bool IsDevMode { get; private set; }

        internal static void Load()
        {
            // Every element read below is required: a missing one makes XPathSelectElement return
            // null, and the following .Value access throws. Enum.Parse and bool.Parse also throw
            // on text they don't recognise.
            XDocument xDocument = XDocument.Load("config.xml");
            XElement element;
            element = xDocument.Root.XPathSelectElement("sorting-order");
            SortingOrder = (SortingOrderEnum)Enum.Parse(typeof(SortingOrderEnum), element.Value);
            element = xDocument.Root.XPathSelectElement("is-devmode");
            IsDevMode = bool.Parse(element.Value);
            element = xDocument.Root.XPathSelectElement("label");
            ChartTitle = element.XPathSelectElement("title").Value;
            AxisXLable = element.XPathSelectElement("axis-x").Value;
            AxisYLable = element.XPathSelectElement("axis-y").Value;
            element = xDocument.Root.XPathSelectElement("keywords");
            var gcamKeywords = element.XPathSelectElements("keyword");
            int count = 0;
            // There are always eight slots, matching the eight keyword boxes in ConfigDlg; slots
            // with no keyword element stay "", and any keyword past the eighth is ignored.
            GcamKeywords = new string[] { "", "", "", "", "", "", "", ""};
            foreach (var keyword in gcamKeywords)
            {
                if (count >= GcamKeywords.Length) break;
                GcamKeywords[count++] = keyword.Value;
            }

        }

        internal static void Save()
        {
            // The document is rebuilt from scratch and overwrites config.xml, and IsDevMode is
            // written back unchanged so that it survives a save.
            XDocument xDocument = new XDocument(new XElement("config"));
            XElement element;
            element = new XElement("sorting-order", SortingOrder.ToString());
            xDocument.Root.Add(element);
            element = new XElement("is-devmode", IsDevMode);
            xDocument.Root.Add(element);
            element = new XElement("label");
            xDocument.Root.Add(element);
            XElement title;

            // The order of the label children doesn't matter, since Load selects them by name.
            title = new XElement("axis-x", AxisXLable);
            element.Add(title);
            title = new XElement("axis-y", AxisYLable);
            element.Add(title);
            title = new XElement("title", ChartTitle);
            element.Add(title);

            element = new XElement("keywords");
            xDocument.Root.Add(element);
            for (int i = 0; i < GcamKeywords.Length;i++ )
            {
                 title= new XElement("keyword", GcamKeywords[i]);
                element.Add(title);
            }
            xDocument.Save("config.xml");
        }

    }

}
