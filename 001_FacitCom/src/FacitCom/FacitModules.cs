/*
 * Declares P/Invoke entry points into the native Facit495.dll so C# code can call its port,
 * programming and report functions as static methods. Program calls gfiPortInit and then
 * gfiPortOpen before any other function, passes 1 as RegID to every call, treats a return value of
 * 1 as success, and ends with gfiPortClose. Every declaration sets ExactSpelling, so the runtime
 * binds to the export name exactly as written without trying A or W suffixed names, and
 * CharSet.Ansi, so string parameters reach native code as single-byte ANSI strings.
 */
using System;
using System.Runtime.InteropServices;

namespace FacitCom
{
    /// <summary>
    /// The class holds only static extern declarations and keeps no state. Every declaration also
    /// sets SetLastError, so right after a call the native error code can be read with
    /// Marshal.GetLastWin32Error, though Program never reads it. gfiPortInit2, declared just below,
    /// takes the device as a short instead of a string; Program calls only gfiPortInit.
    /// </summary>
    class FacitModules
    {
        //burada Facit495.dll'deki fonksiyonları referans gösteriyor.Bu şekilde kullanılınca facitin fonksiyon sonuçlarını geri dönderiyor. Kütüphaneler yanlızsa direk fonksiyon olarak çağırılabiliyor. Hangi fonksiyonları kullanacaksanız buradaki gibi tanımlamanız gerekiyor.
        [DllImport("Facit495.dll", EntryPoint = "gfiPortInit2", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiPortInit2(short PDeviceName, short PBaudrate, short PDataBits, short PStopBits, bool PRts, bool BDtr, bool PXor, bool PBreak);
        /// <summary>
        /// The port name is marshaled as an ANSI string and the line settings as ints. Program
        /// passes 9600, 8 and 1, then true, true, false and true for the four flags. It ignores the
        /// return value and relies on the gfiPortOpen check that follows.
        /// </summary>
        [DllImport("Facit495.dll", EntryPoint = "gfiPortInit", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiPortInit(string PDeviceName, int PBaudrate, int PDataBits, int PStopBits, bool PRts, bool BDtr, bool PXor, bool PBreak);
        /// <summary>
        /// Program passes 1 and treats any result other than 1 as a failed connection: it logs the
        /// failure and exits before any other call.
        /// </summary>
        [DllImport("Facit495.dll", EntryPoint = "gfiPortOpen", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiPortOpen(short RegID);
        /// <summary>
        /// Takes no RegID. Program calls it once an action's register calls are done and before it
        /// deletes Facit495.txt.
        /// </summary>
        [DllImport("Facit495.dll", EntryPoint = "gfiPortClose", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiPortClose();
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramLogoRead", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramLogoRead(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramLogoWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramLogoWrite(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramFunctionRead", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramFunctionRead(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramFunctionWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramFunctionWrite(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramPluRead", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramPluRead(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramPluClearStockWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramPluClearStockWrite(short RegID);
        /// <summary>
        /// The two department functions use Int32 for both RegID and result, unlike the short
        /// results of the other functions, so a caller gets a 32-bit status from them.
        /// </summary>
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramDepartmentWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern Int32 gfiProgramDepartmentWrite(Int32 RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramDepartmentTaxLinkWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern Int32 gfiProgramDepartmentTaxLinkWrite(Int32 RegID);
        [DllImport("Facit495.dll", EntryPoint = "gpFormShow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gpFormShow();      
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramTaxWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramTaxWrite(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramStockWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramStockWrite(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramStockRead", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramStockRead(short RegID);
        /// <summary>
        /// Program calls this in satisAl. Only a result of 1 leads it to copy Facit495.txt and
        /// clear sales; any other result skips both steps.
        /// </summary>
        [DllImport("Facit495.dll", EntryPoint = "gfiReportPluX", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiReportPluX(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiReportPluZ", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiReportPluZ(short RegID);        
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramPluWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramPluWrite(short RegID);
        /// <summary>
        /// Program calls this only after the X report returned 1 and both copies of Facit495.txt
        /// succeeded. If either copy throws, the clear is never reached.
        /// </summary>
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramPluSalesClearOnly", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)] //Ürünlere ait satışları sıfırlayan fonksyon
        public static extern short gfiProgramPluSalesClearOnly(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramPluAllDelete", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)] //Ürünleri siler...
        public static extern short gfiProgramPluAllDelete(short RegID);
        /// <summary>
        /// Program makes sure Facit495.txt exists right before this call and deletes it afterwards,
        /// whatever the result.
        /// </summary>
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramPluNewWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)] //Ürünleri yazar.
        public static extern short gfiProgramPluNewWrite(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramPluPriceWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramPluPriceWrite(short RegID); //Ürün Fiyatları değiştirir.
        [DllImport("Facit495.dll", EntryPoint = "gfiProgramPluDepartmentWrite", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiProgramPluDepartmentWrite(short RegID); //Ürün Departmanları Değiştirir
        [DllImport("Facit495.dll", EntryPoint = "gfiReportFinancialZ", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiReportFinancialZ(short RegID);
        [DllImport("Facit495.dll", EntryPoint = "gfiReportFinancialX", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiReportFinancialX(short RegID);
        /// <summary>
        /// Takes two strings after RegID, both marshaled as ANSI strings.
        /// </summary>
        [DllImport("Facit495.dll", EntryPoint = "gfiReportFiscalDetailByDate", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short gfiReportFiscalDetailByDate(short RegID, string Tarih1, string Tarih2);
              
    }
}
