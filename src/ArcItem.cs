/*
 * Turns an archive entry from either SharpCompress or System.IO.Compression into one flat record,
 * noting in arcType which library produced it. Both constructors then call the shared static
 * helper, which splits the entry key into a folder prefix, a name body and an extension.
 */
using SCA = SharpCompress.Archives;

namespace FilerApp {

  public class ArcItem {
    public const int ARC_Default = 1;
    public const int ARC_SharpCompress = 2;

    public int arcType;
    public string key;                          //ファイルパス
    public long size;                           //サイズ
    public System.DateTime? time = null;        //日付
    public System.IO.FileAttributes attr;       //属性
    public bool isDir;                          //ディレクトリか
    public bool isCrypt;                        //暗号化されてるかどうか

    public string path;
    public string body;
    public string ext;

    public ArcItem(SCA.IArchiveEntry org) {
      arcType = ARC_SharpCompress;
      key = org.Key;
      size = org.Size; time = org.LastModifiedTime;
      isDir = org.IsDirectory; isCrypt = org.IsEncrypted;
      attr = 0;

      getFileNameBody(org.Key, isDir, out path, out body, out ext);
    }

    public ArcItem(System.IO.Compression.ZipArchiveEntry org) {
      arcType = ARC_Default;

      key = org.FullName;
      size = org.Length;
      time = org.LastWriteTime.DateTime;
      // Zip entries carry no directory flag, so a trailing slash, after backslashes are turned
      // into slashes, marks a directory.
      isDir = org.FullName.Replace('\\', '/').EndsWith("/", System.StringComparison.Ordinal);
      isCrypt = false;
      attr = (System.IO.FileAttributes)org.ExternalAttributes;

      getFileNameBody(org.FullName, isDir, out path, out body, out ext);
    }

    static void getFileNameBody(string org, bool isDir, out string path, out string body, out string ext) {
      int idx;
      string wk = org.Replace('\\', '/');

      if (isDir) {
        // The search starts before the trailing slash, so "a/b/" gives path "a/" and body "b/".
        // Max keeps the start index from going negative on keys shorter than two characters.
        idx = wk.LastIndexOf("/", System.Math.Max(wk.Length - 2, 0));
        if (idx != -1) {
          path = wk.Substring(0, idx + 1);
          body = wk.Substring(idx + 1);
          ext = "";
        } else {
          path = "";
          body = wk;
          ext = "";
        }
        return;
      }

      idx = wk.LastIndexOf("/");
      if (idx != -1) {
        path = wk.Substring(0, idx + 1);
        wk = wk.Substring(idx + 1);
      } else path = "";

      // The extension is taken from the last dot and keeps the dot, so "a.tar.gz" gives body
      // "a.tar" and ext ".gz". ".cfg" gives an empty body.
      idx = wk.LastIndexOf(".");
      if (idx != -1) {
        body = wk.Substring(0, idx);
        ext = wk.Substring(idx);
      } else {
        body = wk;
        ext = "";
      }
    }
  }
}
