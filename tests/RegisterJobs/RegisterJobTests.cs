using System.Diagnostics;
using System.Text;
using Xunit;

namespace RegisterJobs;

// Each test starts a built program under mono as the README's start command does, in a fresh
// working folder that holds the register stand-in's memory file COM1, and reads what it left there.
public class RegisterJobTests : IDisposable
{
    static readonly Encoding Turkish = CodePagesEncodingProvider.Instance.GetEncoding(1254)!;

    // The program's project folder, the product file its register library reads and writes, and
    // the file satisAl leaves the sales in for the import.
    static readonly Dictionary<string, (string Folder, string ProductFile, string SalesFile)> Programs = new()
    {
        ["FacitCom"] = ("001_FacitCom/src/FacitCom", "Facit495.txt", "FacitSatis.txt"),
        ["HuginPOS"] = ("002_HuginPOS/src", "HuginAlpha.txt", "HASatis.txt"),
    };

    readonly string folder = Directory.CreateTempSubdirectory("register-job-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    static string ExePath(string program)
    {
#if DEBUG
        const string configuration = "Debug";
#else
        const string configuration = "Release";
#endif
        var root = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(root.FullName, "Pos.slnx")))
            root = root.Parent!;
        return Path.Combine(root.FullName, Programs[program].Folder, "bin", configuration, "net48", program + ".exe");
    }

    // A null command starts the program with no arguments at all.
    void Run(string program, string? command)
    {
        // As root, the program runs without the right to override file modes, as a shop's user would.
        var start = Environment.UserName == "root"
            ? new ProcessStartInfo("setpriv") { ArgumentList = { "--bounding-set=-dac_override", "mono" } }
            : new ProcessStartInfo("mono");
        start.WorkingDirectory = folder;
        start.UseShellExecute = false;
        start.ArgumentList.Add(ExePath(program));
        if (command != null)
        {
            start.ArgumentList.Add(command);
            start.ArgumentList.Add("COM1");
        }
        start.Environment["MONO_IOMAP"] = "all";
        start.Environment["LANG"] = "tr_TR.UTF-8";
        using var process = Process.Start(start)!;
        Assert.True(process.WaitForExit(60_000), program + " " + command + " did not end");
        Assert.Equal(0, process.ExitCode);
    }

    string PathOf(string file) => Path.Combine(folder, file);

    void Write(string file, params string[] lines) =>
        File.WriteAllText(PathOf(file), string.Concat(lines.Select(line => line + "\r\n")), Turkish);

    string Read(string file) => File.ReadAllText(PathOf(file), Turkish).TrimEnd();

    string[] Memory() => File.ReadAllLines(PathOf("COM1"), Turkish);

    void PrepareRegister(params string[] memory)
    {
        Write("COM1", memory);
        Directory.CreateDirectory(PathOf("POSGENEL/YEDEK"));
    }

    [Theory]
    [InlineData("FacitCom")]
    [InlineData("HuginPOS")]
    public void UrunGonder_puts_the_products_in_the_register_with_none_sold(string program)
    {
        PrepareRegister("9999;Eski;1,00\t4");
        Write(Programs[program].ProductFile, "1001;Ekmek;5,00", "1002;Süt;12,50");

        Run(program, "urunGonder");

        Assert.Equal(new[] { "1001;Ekmek;5,00\t0", "1002;Süt;12,50\t0" }, Memory());
        Assert.Equal("Ürünler başarı ile gönderildi.", Read("posislem.txt"));
        Assert.Equal("", Read("log.txt"));
        Assert.False(File.Exists(PathOf(Programs[program].ProductFile)));
    }

    [Theory]
    [InlineData("FacitCom")]
    [InlineData("HuginPOS")]
    public void SatisAl_backs_up_the_sold_lines_and_clears_the_sales(string program)
    {
        PrepareRegister("1001;Ekmek;5,00\t3", "1002;Süt;12,50\t0", "1003;Çay;80,00\t12");

        Run(program, "satisAl");

        string backup = Assert.Single(Directory.GetFiles(PathOf("POSGENEL/YEDEK")));
        Assert.Matches(@"^\d{1,2}-\d{1,2}_\d{2}\.\d{2}\.\d{4}_Satis\.txt$", Path.GetFileName(backup));
        Assert.Equal(new[] { "1001;Ekmek;5,00\t3", "1003;Çay;80,00\t12" }, File.ReadAllLines(backup, Turkish));
        Assert.Equal(File.ReadAllLines(backup, Turkish), File.ReadAllLines(PathOf(Programs[program].SalesFile), Turkish));
        Assert.Equal(new[] { "1001;Ekmek;5,00\t0", "1002;Süt;12,50\t0", "1003;Çay;80,00\t0" }, Memory());
        Assert.Equal("Satışlar Alındı. Satışları sisteme aktarabilirsiniz.", Read("posislem.txt"));
        Assert.Equal("", Read("log.txt"));
        Assert.False(File.Exists(PathOf(Programs[program].ProductFile)));
    }

    [Theory]
    [InlineData("FacitCom")]
    [InlineData("HuginPOS")]
    public void SatisAl_with_nothing_sold_backs_up_nothing(string program)
    {
        PrepareRegister("1001;Ekmek;5,00\t0");

        Run(program, "satisAl");

        Assert.Empty(Directory.GetFiles(PathOf("POSGENEL/YEDEK")));
        Assert.Equal("Henüz Satış Yoktur...", Read("posislem.txt"));
        Assert.Equal(new[] { "1001;Ekmek;5,00\t0" }, Memory());
    }

    [Fact]
    public void SatisAl_when_the_register_refuses_to_clear_does_not_report_the_sales_as_taken()
    {
        PrepareRegister("1001;Ekmek;5,00\t3");
        File.SetUnixFileMode(PathOf("COM1"), UnixFileMode.UserRead);

        Run("FacitCom", "satisAl");

        Assert.Equal("Satışlar temizlenemedi.", Read("posislem.txt"));
        Assert.False(File.Exists(PathOf("FacitSatis.txt")));
        Assert.Equal(new[] { "1001;Ekmek;5,00\t3" }, Memory());
    }

    [Theory]
    [InlineData("FacitCom")]
    [InlineData("HuginPOS")]
    public void With_no_arguments_the_program_does_nothing(string program)
    {
        Run(program, null);

        Assert.Equal("", Read("log.txt"));
        Assert.Equal("", Read("posislem.txt"));
    }

    [Theory]
    [InlineData("FacitCom", "urunGonder")]
    [InlineData("FacitCom", "satisAl")]
    [InlineData("HuginPOS", "urunGonder")]
    [InlineData("HuginPOS", "satisAl")]
    public void A_port_with_no_memory_file_is_not_reached(string program, string command)
    {
        Write(Programs[program].ProductFile, "1001;Ekmek;5,00");

        Run(program, command);

        Assert.Equal("Pos ile iletişim sağlanamadı.", Read("log.txt"));
        Assert.Equal("", Read("posislem.txt"));
    }

    [Theory]
    [InlineData("FacitCom")]
    [InlineData("HuginPOS")]
    public void UrunGonder_with_an_empty_product_file_leaves_the_register_as_it_was(string program)
    {
        PrepareRegister("1001;Ekmek;5,00\t2");
        Write(Programs[program].ProductFile);

        Run(program, "urunGonder");

        Assert.Equal("Ürünler gönderilemedi.", Read("posislem.txt"));
        Assert.Equal(new[] { "1001;Ekmek;5,00\t2" }, Memory());
    }

    [Theory]
    [InlineData("FacitCom")]
    [InlineData("HuginPOS")]
    public void SatisAl_without_the_backup_folder_keeps_the_sales(string program)
    {
        PrepareRegister("1001;Ekmek;5,00\t2");
        Directory.Delete(PathOf("POSGENEL"), true);

        Run(program, "satisAl");

        Assert.StartsWith("Hata 1:", Read("log.txt"));
        Assert.Equal(new[] { "1001;Ekmek;5,00\t2" }, Memory());
    }
}
