/*
 * A command-line tool that drives a Facit device over a serial port through FacitModules. The
 * first argument picks either sending products (urunGonder) or collecting sales (satisAl), and the
 * second argument is the port name. Each run deletes log.txt and posislem.txt, then reopens them:
 * errors go to log.txt and outcome messages go to posislem.txt. Both actions follow the same
 * order: gfiPortInit, gfiPortOpen checked for 1, the action's calls, gfiPortClose, then deleting
 * Facit495.txt. Every Environment.Exit call passes 0, so a caller learns the outcome from the two
 * text files rather than the exit code.
 */
using Scripting;
using System;
using System.Text;
using System.IO;

namespace FacitCom
{
    class Program
    {
        static void Main(string[] args)
        {
            // fso is used only to create Facit495.txt in urunGonder.
            FileSystemObject fso = new FileSystemObject();
            TextStream ts;
            int sonuc;
            if (File.Exists("log.txt")) {
              
                File.Delete("log.txt");

            }
            if (File.Exists("posislem.txt"))
            {
                File.Delete("posislem.txt");
            }
            // Both writers append in the Windows-1254 code page. Because both files were just
            // deleted, each starts empty, and the constructor creates posislem.txt even on runs
            // that never write to it.
            StreamWriter log = new StreamWriter("log.txt",true, Encoding.GetEncoding("windows-1254")) ;
            StreamWriter posislem = new StreamWriter("posislem.txt",true, Encoding.GetEncoding("windows-1254"));
            // args[0] picks the action and args[1] is the port name. A missing action, like any
            // other action, falls through and does nothing; a missing port name is logged.
            switch (args.Length > 0 ? args[0] : null)
            {//Serialport aç ve Facit'e erişmeyi dene
                case "urunGonder":
                    // Environment.Exit inside the try ends the process without throwing, so this
                    // catch only sees exceptions such as a missing args[1], a missing Facit495.dll
                    // or a failing file call.
                    try
                    {
                   
                        FacitModules.gfiPortInit(args[1], 9600, 8, 1, true, true, false,true);//son true break için   true yazılması lazım
                        sonuc = FacitModules.gfiPortOpen(1);
                        if (sonuc != 1)
                        {
                            log.WriteLine("Pos ile iletişim sağlanamadı.");
                            log.Close();
                            // The process exits before anything is written to posislem, so
                            // posislem.txt is left empty and only log.txt holds the message.
                            Environment.Exit(0);
                        }
                        ts = null;
                        // With Create set to true, this makes an empty Facit495.txt when none
                        // exists. The stream is closed at once and nothing is read from it.
                        ts = fso.OpenTextFile("Facit495.txt", IOMode.ForReading, true, Tristate.TristateUseDefault);
                        ts.Close();
                        sonuc = FacitModules.gfiProgramPluNewWrite(1);
                        if (sonuc == 1)
                        {
                            posislem.WriteLine("Ürünler başarı ile gönderildi.");

                        }
                        else
                        {
                            posislem.WriteLine("Ürünler gönderilemedi.");
                        }
                        posislem.Close();
                        posislem = null;

                        FacitModules.gfiPortClose();
                        // The file is deleted whatever the write returned. If the delete throws,
                        // the catch logs it after posislem.txt already holds the outcome.
                        System.IO.File.Delete("Facit495.txt");
                        Environment.Exit(0);
                    }
                    catch (Exception e)
                    {
                        log.WriteLine("Ürün Gönderme Başarısız Oldu. Hata: " + e.Message);
                        log.Close();
                        Environment.Exit(0);
                    }
                    break;
                case "satisAl":
                    try
                    {
                        FacitModules.gfiPortInit(args[1], 9600, 8, 1, true, true, false, true);
                        sonuc = FacitModules.gfiPortOpen(1);
                        if (sonuc != 1)
                        {
                            log.WriteLine("Pos ile iletişim sağlanamadı.");
                            log.Close();
                            Environment.Exit(0);
                        }
                        ts = null;
                        sonuc = FacitModules.gfiReportPluX(1);
                        if (sonuc == 1)
                        {
                            // File.Delete does not throw when the file is missing. File.Copy
                            // without overwrite throws if the target exists, so FacitSatis.txt
                            // must be removed first. The backup copy goes to the relative folder
                            // POSGENEL\YEDEK, which must already exist. If that folder is missing,
                            // or a backup with the same minute's name exists, the catch logs the
                            // error, FacitSatis.txt stays, and sales are not cleared.
                            File.Delete("FacitSatis.txt");
                            File.Copy("Facit495.txt", @"FacitSatis.txt");
                            // The backup name has the form hour-minute_date_Satis.txt, for example
                            // 9-5_<short date>_Satis.txt. A '/' in the short date would make
                            // folders of the name, so it becomes '.'.
                            File.Copy("Facit495.txt", @"POSGENEL\YEDEK\" + DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString() + "_" + DateTime.Now.ToShortDateString().Replace('/', '.') + "_Satis.txt");
                            // sonuc is overwritten here. When the report succeeded, the check
                            // after gfiPortClose sees the clear result; when it did not, that
                            // check sees the report result.
                            sonuc = FacitModules.gfiProgramPluSalesClearOnly(1);
                            if (sonuc == 1)
                            {
                                posislem.WriteLine("Satışlar Alındı. Satışları sisteme aktarabilirsiniz.");
                            }
                            else
                            {
                                posislem.WriteLine("Satışlar temizlenemedi.");
                            }
                        }
                        else
                        {
                            posislem.WriteLine("Henüz Satış Yoktur...");                           
                        }
                        posislem.Close();
                        FacitModules.gfiPortClose();
                        // Facit495.txt is removed whether or not the report succeeded; File.Delete
                        // does nothing when the file is absent.
                        File.Delete("Facit495.txt");
                        // FacitSatis.txt stays for the import only when the sales were cleared.
                        if (sonuc != 1)
                        {
                            File.Delete("FacitSatis.txt");
                        }
                     
                    }
                    catch (Exception e)
                    {
                        log.WriteLine("Hata 1:" + e.Message);
                        log.Close();
                        Environment.Exit(0);
                    }

                    // Unlike urunGonder, a finished satisAl leaves through break and returns from
                    // Main instead of calling Environment.Exit.
                    break;

            }


        }
    }
}
