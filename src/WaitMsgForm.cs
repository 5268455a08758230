using System.Windows.Forms;

namespace Network_Setup
{
    /// <summary>
    /// A small "please wait" box that MainForm shows while the board is being read.
    /// </summary>
    public partial class WaitMsgForm : Form
    {
        public WaitMsgForm()
        {
            InitializeComponent();
        }
    }
}
