/*
 * Borderless, topmost window that shows the MustRead_CARE resource text read-only and closes
 * through its picture button.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using TORSALIO.Common;

namespace Testap_PC
{
    public partial class frmMustRead : Form
    {
        public frmMustRead()
        {
            InitializeComponent();
            this.Icon = ClsPublic.iconCompany;
            rtb.Font = new Font("微軟正黑體", 12f);
            rtb.Text = Properties.Resources.ResourceManager.GetString("MustRead_CARE");
            this.BackgroundImage = Properties.Resources._04_bg_care;
            // The window and text box grow past their designer sizes to fit this background.
            this.ClientSize = new Size(500, 446);
            pbClose.Location = new Point(467, 7);
            rtb.Location = new Point(20, 48);
            rtb.Size = new Size(463, 385);
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void rtb_MouseMove(object sender, MouseEventArgs e)
        {
            // Clearing the selection on every mouse move stops dragging from highlighting the
            // read-only text.
            rtb.DeselectAll();
        }
    }
}
