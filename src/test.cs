/*
 * Moves every file in the working directory that has a chosen extension into a named subfolder,
 * adding an optional suffix before the extension. The console asks for folder, suffix and
 * extension in turn, then the matching file names are placed on the clipboard before the moves
 * start.
 */
using System;
using System.IO;
using System.Linq;

class test
{
    /// <summary>
    /// The Windows Forms clipboard call needs a single-threaded apartment thread.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
        Console.WriteLine("移動フォルダ名を入力してください(なければ作成)");
        string dirname = Console.ReadLine();

        string currentDir = Directory.GetCurrentDirectory();

        string dir = Path.Combine(currentDir, dirname);
        // The relative name resolves against the current directory, so this creates the same
        // folder as dir; an existing folder is left as is.
        Directory.CreateDirectory(dirname);

        Console.WriteLine("ファイル末尾に入れる文字を入力してください(不要ならEnter)");
        string endName = Console.ReadLine();

        Console.WriteLine("対象とする拡張子(xlsx、xlsm、jpg、csvなど)");
        string type = Console.ReadLine();
        // For example, entering csv gives the pattern *.csv.
        string filetype = "*." + type;
        // 移動するファイルを取得
        string[] targetPaths = Directory.GetFiles(currentDir, filetype);

        //ファイル名一括コピー
        string[] targetfileNames = Directory.GetFiles(currentDir, filetype).Select(x =>
        {
            return Path.GetFileName(x);
        }).ToArray();

        string copyNames = string.Join("\n", targetfileNames);
        // Passing true keeps the text on the clipboard after the program exits.
        System.Windows.Forms.Clipboard.SetDataObject(copyNames, true);

        Console.WriteLine("ファイル確認中...");

        foreach (string sourcePath in targetPaths)
        {
            // ファイルの拡張子を取得
            string ex = Path.GetExtension(sourcePath);

            // ファイル名を拡張子抜きで取得
            string name = Path.GetFileNameWithoutExtension(sourcePath);

            // 移動先のファイルパスを作成
            string destinationPath = Path.Combine(dir, name + endName + ex);

            // ファイルを移動
            File.Move(sourcePath, destinationPath);

            Console.WriteLine(sourcePath);
            Console.WriteLine(destinationPath);
        }
    }
}
