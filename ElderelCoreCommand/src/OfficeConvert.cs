/*
 * Converts PowerPoint, Excel and Word files to HTML by driving the Office applications through COM
 * interop. Execute dispatches on a command name in args[0], passes args[1] as the HTML output path
 * and args[2] as the source file, and returns null in every case. Each converter opens the source,
 * saves it as HTML and closes it. It then kills every running process with that application's
 * name, not only the one it started, and blocks for three seconds before returning.
 */
using System;
using System.Text;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using System.IO;

namespace Elderel.Core.Command
{
    public class OfficeConvert : CommandBase
    {
        private static OfficeConvert _officeConvert = null;
        /// <summary>
        /// Creates the single instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static OfficeConvert Instance()
        {
            if(_officeConvert==null)
                _officeConvert = new OfficeConvert();
            return _officeConvert;
        }
        private OfficeConvert()
        {
        }
        /// <summary>
        /// A known command needs at least three elements in args, because each element is read with
        /// ToString. An unrecognized command name falls through the switch and does nothing.
        /// </summary>
        public override object Execute(params object[] args)
        { 
            object _result = null;
            string source = args[0].ToString();
    
            switch (source)
            {
                case "ConvertPPT":
                    ConvertPPT(args[1].ToString(),args[2].ToString());
                    break;
                case "ConvertExcel":
                    ConvertExcel(args[1].ToString(), args[2].ToString()); 
                    break;
                case "ConvertWord":
                    ConvertWord(args[1].ToString(), args[2].ToString());
                    
                    break;
            }   
            return _result;
        }
        public void ConvertPPT(string htmFilePath, string pptFilePath)
        {
            Microsoft.Office.Interop.PowerPoint.Application ppto = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
            Presentation presentation = null;
            Slides slides = null;
            Microsoft.Office.Interop.PowerPoint._Slide slide = null;
            Microsoft.Office.Interop.PowerPoint.Shape shape = null;
            if (ppto == null)
                return;
            // The three flags open the presentation read-only, untitled and without a window, so
            // anything added below reaches only the HTML output and not the source file.
            presentation = ppto.Presentations.Open(pptFilePath, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse);
            slides = presentation.Slides;
            // Only a deck with exactly one slide gets a second, blank slide carrying a WordArt
            // "The End" in Impact at size 96, positioned 230 from the left and 200 from the top.
            // Decks with any other slide count are exported unchanged.
            if (slides.Count == 1)
            {
                slide = (Microsoft.Office.Interop.PowerPoint._Slide)slides.Add(2, PpSlideLayout.ppLayoutBlank);
                shape = slide.Shapes.AddTextEffect(Microsoft.Office.Core.MsoPresetTextEffect.msoTextEffect27, "The End", "Impact", 96, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, 230, 200);
            }
            // The final msoFalse tells PowerPoint not to embed TrueType fonts in the HTML export.
            presentation.SaveAs(htmFilePath, PpSaveAsFileType.ppSaveAsHTML, Microsoft.Office.Core.MsoTriState.msoFalse);
            presentation.Close();
            System.Diagnostics.Process[] processes;

            // PowerPoint is not quit through the API. Every POWERPNT process is killed instead.
            // The try wraps the whole loop, so if one kill throws, the remaining processes are
            // skipped and the error is swallowed.
            processes = System.Diagnostics.Process.GetProcessesByName("POWERPNT");
            try
            {
                foreach (System.Diagnostics.Process p in processes)
                {
                    p.Kill();
                }
            }
            catch
            {
            }
            // Blocks the calling thread for three seconds after the kill step.
            System.Threading.Thread.Sleep(3000);
        }
        public void ConvertExcel(string htmlPath, string xlsPath)
        {
            Microsoft.Office.Interop.Excel.Application appExcel =
       new Microsoft.Office.Interop.Excel.ApplicationClass();//excel
            // Excel runs hidden. Every optional Open argument is passed as Missing, so Excel
            // applies its own defaults for those settings.
            appExcel.Visible = false;

            object missing = System.Reflection.Missing.Value;
            //打开工作簿
            Microsoft.Office.Interop.Excel.Workbook workbookIn = appExcel.Workbooks.Open(xlsPath, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
            object htmlFormat = htmlPath;
            object fileFormat = Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml;
            //保存工作簿
            workbookIn.SaveAs(htmlFormat,//文件名
                 fileFormat,//文件格式
                missing,//密码
                missing,//写保护
                missing,
                missing,//备份
                Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive,//保存方式
                missing,
                missing,
                missing,
                missing,
                missing);
            // Closes the source workbook without saving changes; SaveAs has already written the
            // HTML copy.
            workbookIn.Close(false, missing, missing);
            appExcel.Workbooks.Close();
            // Unlike the PowerPoint path, Excel is asked to quit before every EXCEL process is
            // killed by name.
            appExcel.Quit(); System.Diagnostics.Process[] processes;

            processes = System.Diagnostics.Process.GetProcessesByName("EXCEL");
            try
            {
                foreach (System.Diagnostics.Process p in processes)
                {
                    p.Kill();
                }
            }
            catch
            {
            }
            System.Threading.Thread.Sleep(3000);
        }
        public void ConvertWord(string htmlPath, string docPath)
        {
            Microsoft.Office.Interop.Word.ApplicationClass appWord = new Microsoft.Office.Interop.Word.ApplicationClass();
            Type wordType = appWord.GetType();
            Documents docs = appWord.Documents;
            Type docsType = docs.GetType();
            //打开文档
            Microsoft.Office.Interop.Word.Document doc = (Microsoft.Office.Interop.Word.Document)docsType.InvokeMember("Open", System.Reflection.BindingFlags.InvokeMethod, null, docs, new Object[] { docPath, true, true });
            // Setting UTF-8 before the save makes the HTML match the UTF-8 reading and writing
            // done after the kill step.
            doc.SaveEncoding = Microsoft.Office.Core.MsoEncoding.msoEncodingUTF8;
            Type docType = doc.GetType();
            object format = htmlPath;
            //另存为HTML文件
            docType.InvokeMember("SaveAs", System.Reflection.BindingFlags.InvokeMethod, null, doc, new Object[] { format, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatHTML });
            wordType.InvokeMember("Quit", System.Reflection.BindingFlags.InvokeMethod, null, appWord, null);
            // Releasing the COM references and forcing finalizers to run lets the runtime wrappers
            // drop their hold on Word objects before every WINWORD process is killed.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(doc);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(docs);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(appWord);
            doc = null;
            docs = null;
            appWord = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            System.Diagnostics.Process[] processes;
            processes = System.Diagnostics.Process.GetProcessesByName("WINWORD");
            try
            {
                foreach (System.Diagnostics.Process p in processes)
                {
                    p.Kill();
                }
            }
            catch
            {
            }
            System.Threading.Thread.Sleep(3000);
            System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
            // Every "<body" in the output gets an inline overflow:hidden style. For example, <body
            // lang=EN-US> becomes <body style='overflow:hidden;' lang=EN-US>. If the write fails,
            // the error is ignored and the unmodified HTML stays on disk.
            if (File.Exists(htmlPath))
            {
                string strHtml = File.ReadAllText(htmlPath, utf8);
                strHtml = strHtml.Replace("<body", "<body style='overflow:hidden;'");
                try
                {
                    File.WriteAllText(htmlPath, strHtml, utf8);
                }
                catch (Exception)
                { }
            }
        }

    }
}
