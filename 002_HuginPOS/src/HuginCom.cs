/*
 * Command-line bridge between files on disk and a register reached through HuginAlpha.dll, run
 * once per call. The first argument picks a command and the second names the port. "urunGonder"
 * opens the port, makes sure HuginAlpha.txt exists, calls the library's new-PLU write and records
 * the result in posislem.txt. "satisAl" runs the PLU X report and copies HuginAlpha.txt to
 * HASatis.txt and a timed backup. It then clears the sales on the register and writes a message
 * for the importing side. Calls follow the order init, open, work, close, and any exception or
 * failed open is written to log.txt instead.
 */
using System;
using Scripting;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace HuginPOS
{
    class Program
    {
        /// <summary>
        /// Every path that ends the process, failures included, gives exit code 0, so a caller
        /// learns the outcome only from the text in posislem.txt or log.txt, never from the exit
        /// code.
        /// </summary>
        static void Main(string[] args)
        {
            // Holds the result of each library call; only a value of 1 is treated as success,
            // every other value as failure.
            int sonuc = 0;
            // Used only in urunGonder, where OpenTextFile is called with create set to true.
            Scripting.FileSystemObject fso = new Scripting.FileSystemObjectClass();
            Scripting.TextStream fp;
            System.IO.StreamWriter log;
            System.IO.StreamWriter posislem;
            // Starts at 0 so that when the report finds no sales and clearing never runs, the
            // check at the end still sees "not cleared" and removes HASatis.txt.
            short srsonuc = 0;
            
            
                // Both writers below open in append mode, so deleting the files first is what
                // makes each run start with empty log and result files.
                if (File.Exists("log.txt"))
                {
                    File.Delete("log.txt");
                }
            if (File.Exists("posislem.txt"))
            {
                File.Delete("posislem.txt");
            }

            log = new System.IO.StreamWriter("log.txt", true, System.Text.Encoding.GetEncoding("windows-1254")); //Dosyalara TR karakter ile kaydetmek için ; Encoding ile bu kod tanımı yapılarak karaterler .txt dosyalarına TR karakter ile yazılır.
            // posislem.txt carries the user-facing result of a command; log.txt gets only failed
            // opens and caught exceptions.
            posislem = new System.IO.StreamWriter("posislem.txt", true, System.Text.Encoding.GetEncoding("windows-1254"));

            // A missing or unknown command falls through to default, leaving both files empty.
            switch (args.Length > 0 ? args[0] : null)
            {
                case "urunGonder":
                    try
                    {
                        // args[1] is the port name; with only one argument this throws
                        // IndexOutOfRangeException, which the catch below writes to log.txt. The
                        // return value of gfiPortInit is not checked.
                        HuginModules.gfiPortInit(args[1], 9600, 8, 1, true, true, false, true);
                        // Register ID 1 is passed to every call in both commands, and only a
                        // return of 1 from the open lets the command go on.
                        sonuc = HuginModules.gfiPortOpen(1);
                        if (sonuc != 1)
                        {
                            log.WriteLine("Pos ile iletişim sağlanamadı.");
                            log.Close();
                            // Leaving here means posislem.txt was opened but never written, so the
                            // caller finds it empty and must look in log.txt.
                            System.Environment.Exit(0);
                        }

                        fp = null;
                        // Because create is true, a missing HuginAlpha.txt is created empty; the
                        // stream is closed at once without reading anything.
                        fp = fso.OpenTextFile(@"HuginAlpha.txt", Scripting.IOMode.ForReading, true, Scripting.Tristate.TristateUseDefault);
                        fp.Close();
               
                        // Whatever this returns, the port is closed and HuginAlpha.txt deleted
                        // afterwards, so the next run always starts without that file.
                        sonuc = HuginModules.gfiProgramPluNewWrite(1);
                        if (sonuc == 1)
                        {
                            posislem.WriteLine("Ürünler başarı ile gönderildi.");
                        }
                        else
                            posislem.WriteLine("Ürünler gönderilemedi.");

                        posislem.Close();
                        posislem = null;
                        HuginModules.gfiPortClose();
                        File.Delete("HuginAlpha.txt");
                        // The process ends here on the normal path, so the break after the catch
                        // is never reached.
                        System.Environment.Exit(0);
                    }
                    catch (Exception Ex)
                    {
                        // Catches failures from port setup, the file open and the library call
                        // alike; posislem.txt stays empty and the port is not closed before exit.
                        log.WriteLine(@"Ürün Gönderme Başarısız Oldu. Hata: " + Ex.Message);
                        log.Close(); //Değişken boşaltılıyor.
                        System.Environment.Exit(0); //Programdan çıktım.
                    }
                    break;
                case "satisAl":
                    try
                    {
                        HuginModules.gfiPortInit(args[1], 9600, 8, 1, true, true, false, true);
                        
                        sonuc = HuginModules.gfiPortOpen(1);   
                        if (sonuc != 1)
                        {
                            log.WriteLine("Pos ile iletişim sağlanamadı.");
                            log.Close();
                            System.Environment.Exit(0);
                        }

                        

                        //Satış Alımı Başlıyor..
                        fp = null;
                        // A result of 1 is taken to mean there are sales to collect; the code then
                        // expects the report in HuginAlpha.txt, and File.Copy throws into the
                        // catch if it is missing.
                        sonuc = HuginModules.gfiReportPluX(1);
                        if (sonuc == 1)
                        {
                            //Dosyayı kopyalıyoruz...
                            File.Delete("HASatis.txt");
                            // File.Copy without the overwrite flag throws when the target exists,
                            // which is why the delete comes first; deleting a missing file does
                            // nothing.
                            File.Copy("HuginAlpha.txt", "HASatis.txt");
                             
                            //Yedek folder ile birlikte alınıyor.
                            // A '/' in the short date would make folders of the name, so it becomes '.'.
                            File.Copy(@"HuginAlpha.txt", "POSGENEL\\YEDEK\\" + DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString() + "_" + DateTime.Now.ToShortDateString().Replace('/', '.') + "_Satis.txt");
                            
                            // Clearing comes after both copies, so sales are only wiped from the
                            // register once they exist on disk. Only a result of 1 counts as cleared.
                            srsonuc = HuginModules.gfiProgramPluSalesClearOnly(1); //Alınan satışları temizler.
                            if (srsonuc == 1)
                                posislem.WriteLine("Satışlar Alındı. Satışları sisteme aktarabilirsiniz.");
                            else
                                posislem.WriteLine("Satışlar temizlenemedi.");
                        }
                        else
                            posislem.WriteLine("Henüz Satış Yoktur...");
                            
                        // The port is closed after clearing and before the file cleanup, so it is
                        // released even when the deletes below throw.
                        posislem.Close();
                        HuginModules.gfiPortClose();
                        // The working file is deleted. HASatis.txt stays for the import only when
                        // the sales were cleared.
                        File.Delete("HuginAlpha.txt");
                        // On the no-sales path this removes a HASatis.txt left from an earlier
                        // run, so a stale file is never offered for import.
                        if (srsonuc != 1)
                            File.Delete("HASatis.txt");
                    }
                    catch (Exception Ex)
                    {
                        // On this path posislem is never closed, so posislem.txt may be left
                        // empty. The port is also not closed explicitly before exit.
                        log.WriteLine("Hata 1:" + Ex.Message);
                        log.Close();
                        // The break after this catch is reached only when the try block finishes
                        // normally, which is the one satisAl path that returns from Main instead
                        // of calling Exit.
                        System.Environment.Exit(0);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
namespace HuginPOS
{
    /// <summary>
    /// Declares entry points in HuginAlpha.dll with stdcall, ANSI strings and SetLastError, so
    /// Marshal.GetLastWin32Error can be read after a call. Main calls only gfiPortInit,
    /// gfiPortOpen, gfiPortClose, gfiProgramPluNewWrite, gfiReportPluX and
    /// gfiProgramPluSalesClearOnly. The file exchange with the register goes through
    /// HuginAlpha.txt, not through the parameters.
    /// </summary>
    public static class HuginModules
    {
        /// <summary>
        /// Same settings as gfiPortInit below, but the device is given as a short number and every
        /// numeric setting as short.
        /// </summary>
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiPortInit2", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiPortInit2(short PDeviceName, short PBaudrate, short PDataBits, short PStopBits, bool PRts, bool BDtr, bool PXor, bool PBreak);

        /// <summary>
        /// With CharSet.Ansi the port name is passed as a pointer to single-byte characters; the
        /// three numeric settings are 32-bit ints here.
        /// </summary>
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiPortInit", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiPortInit(string PDeviceName, int PBaudrate, int PDataBits, int PStopBits, bool PRts, bool BDtr, bool PXor, bool PBreak);


        /// <summary>
        /// Returns short; Main stores it in an int and compares with 1.
        /// </summary>
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiPortOpen", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiPortOpen(short RegID);

        /// <summary>
        /// Takes no register ID, so it closes whatever port was opened.
        /// </summary>
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiPortClose", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiPortClose();
        //1
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramLogoRead", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramLogoRead(short RegID);
        //2
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramLogoWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramLogoWrite(short RegID);
        //3
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramFunctionRead", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramFunctionRead(short RegID);
        //4
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramFunctionWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramFunctionWrite(short RegID);
        //5
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramPluRead", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramPluRead(short RegID);
        //6
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramPluClearStockWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramPluClearStockWrite(short RegID);

        /// <summary>
        /// Unlike its neighbours, this and the next declaration take and return int instead of
        /// short.
        /// </summary>
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramDepartmentWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int gfiProgramDepartmentWrite(int RegID);

        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramDepartmentTaxLinkWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int gfiProgramDepartmentTaxLinkWrite(int RegID);

        /// <summary>
        /// Takes no arguments and returns short like most of the other entry points.
        /// </summary>
        [DllImport("HuginAlpha.dll", EntryPoint = "gpFormShow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gpFormShow();
        //8
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramTaxWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramTaxWrite(short RegID);
        //9
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramStockWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramStockWrite(short RegID);
        //10
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramStockRead", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramStockRead(short RegID);
        //11
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiReportPluX", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiReportPluX(short RegID);
        //12
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiReportPluZ", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiReportPluZ(short RegID);
        //13
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramPluWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramPluWrite(short RegID);
        //14
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramPluSalesClearOnly", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramPluSalesClearOnly(short RegID);
        //15
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramPluAllDelete", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramPluAllDelete(short RegID);
        //16
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramPluNewWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramPluNewWrite(short RegID);
        //17
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramPluPriceWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramPluPriceWrite(short RegID);
        //18
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiProgramPluDepartmentWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiProgramPluDepartmentWrite(short RegID);
        //19
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiReportFinancialZ", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiReportFinancialZ(short RegID);
        //20
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiReportFinancialX", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiReportFinancialX(short RegID);
        //21
        [DllImport("HuginAlpha.dll", EntryPoint = "gfiReportFiscalDetailByDate", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short gfiReportFiscalDetailByDate(short RegID, String Tarih1, String Tarih2);
    }
}
