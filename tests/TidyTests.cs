/*
 * Checks a console program that moves the current folder's files of one extension into a named
 * subfolder, adding a suffix to each name. Each test feeds three answers (folder, suffix,
 * extension) one per line, runs the entry point through Run, and then checks the files, the
 * captured output, the clipboard or the thrown exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Runs the program's own entry point in a new temporary folder holding a.csv, b.csv and c.txt.
/// These tests change the current directory, so they stay in one class and never run at once.
/// </summary>
public class TidyTests : IDisposable
{
    private readonly string home = Directory.GetCurrentDirectory();
    /// <summary>
    /// A random name gives each test instance its own fresh folder.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public TidyTests()
    {
        foreach (string name in new[] { "a.csv", "b.csv", "c.txt" })
        {
            // Write also creates the temporary folder itself, because it creates the parent folder
            // of every file it writes.
            Write(name, name);
        }
    }

    public void Dispose()
    {
        // The old directory is restored first, so the temporary folder is no longer current when
        // it is deleted recursively.
        Directory.SetCurrentDirectory(home);
        Directory.Delete(dir, true);
    }

    private void Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, path)));
        File.WriteAllText(Path.Combine(dir, path), text);
    }

    private string Read(string path) => File.ReadAllText(Path.Combine(dir, path));

    private string Run(string answers)
    {
        Directory.SetCurrentDirectory(dir);
        Console.SetIn(new StringReader(answers));
        var output = new StringWriter();
        Console.SetOut(output);
        // Reflection wraps any exception from the entry point in a TargetInvocationException.
        Assembly.Load("test").EntryPoint.Invoke(null, new object[] { new string[0] });
        return output.ToString();
    }

    [Fact]
    public void MovesFilesOfTheExtensionWithTheSuffix()
    {
        string output = Run("out\n_x\ncsv\n");

        Assert.Equal("a.csv", Read("out/a_x.csv"));
        Assert.Equal("b.csv", Read("out/b_x.csv"));
        // GetFiles lists only top-level files, so this passes only if both csv files left the
        // folder.
        Assert.Equal(new[] { Path.Combine(dir, "c.txt") }, Directory.GetFiles(dir));
        // Each move is printed as the full source path followed by the full destination path on
        // the next line.
        Assert.Contains(Path.Combine(dir, "a.csv") + Environment.NewLine + Path.Combine(dir, "out", "a_x.csv"), output);
    }

    [Fact]
    public void CopiesTheFileNamesToTheClipboard()
    {
        Run("out\n_x\ncsv\n");

        // The names are sorted because the order in which they are copied is not fixed.
        Assert.Equal(new[] { "a.csv", "b.csv" }, Clipboard.GetText().Split('\n').OrderBy(x => x));
    }

    [Fact]
    public void EmptySuffixKeepsNamesAndAnExistingFolder()
    {
        Write("out/keep.txt", "kept");

        Run("out\n\ncsv\n");

        Assert.Equal("a.csv", Read("out/a.csv"));
        Assert.Equal("kept", Read("out/keep.txt"));
    }

    [Fact]
    public void StopsWhenTheDestinationNameExists()
    {
        Write("out/a.csv", "old");

        var thrown = Assert.Throws<TargetInvocationException>(() => Run("out\n\ncsv\n"));

        Assert.IsType<IOException>(thrown.InnerException);
        // The existing destination keeps its contents.
        Assert.Equal("old", Read("out/a.csv"));
    }
}
