/*
 * Two classes, viewer settings and viewer history, are each stored as their own XML file in the
 * application's base directory. The static LoadData method creates an object with its field
 * defaults, passes it by ref to Def.LoadData together with the file path, and returns the result.
 * SaveData passes the current object to Def.SaveData with the same path.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FilerApp
{
    //*************************************************
    // 内蔵画像ビューワの設定 (ViewerSetting.xml)
    //   ビューワは別プロセスで動くので毎回ファイルから読む
    //*************************************************
    public class ViewerSetting
    {
        public bool viewerImgUseResume = false;             // 前回の画像を復元する
        public int viewerZoomMode = Def.IMG_VIEW_ZOOM_AUTO; // 表示倍率

        private static string filePath
        {
            // The path uses BaseDirectory, so the file sits next to the application and does not
            // depend on the current working directory.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ViewerSetting.xml"); }
        }

        public static ViewerSetting LoadData()
        {
            ViewerSetting data = new ViewerSetting();
            // The object is passed by ref, so Def.LoadData can fill it or replace it.
            Def.LoadData(ref data, filePath);
            return data;
        }

        public void SaveData()
        {
            Def.SaveData(this, filePath);
        }
    }

    //*************************************************
    // 内蔵画像ビューワの履歴 (ViewerHist.xml)
    //*************************************************
    public class ViewerHist
    {
        /// <summary>
        /// The list starts empty rather than null, so a new object has a list ready to use.
        /// </summary>
        public List<string> LastFiles = new List<string>();    // 前回表示したファイル (フルパス)

        private static string filePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ViewerHist.xml"); }
        }

        public static ViewerHist LoadData()
        {
            ViewerHist data = new ViewerHist();
            Def.LoadData(ref data, filePath);
            return data;
        }

        public void SaveData()
        {
            Def.SaveData(this, filePath);
        }
    }
}
