/*
 * A drive button that carries an id and drive information, never becomes selectable for focus, and
 * treats every key as input.
 */
using FilerApp;
using System.Windows.Forms;

namespace FilerApp
{
    public class DriveButton : System.Windows.Forms.Button
    {
        public int id;
        public System.IO.DriveInfo dInfo;

        public DriveButton()
        {
            this.SetStyle(ControlStyles.Selectable, false);
        }
    
        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }
    }
}
