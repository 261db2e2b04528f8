/*
 * Shows a read-only rules text in a borderless, topmost dialog with a picture that closes it. The
 * constructor swaps in a different background, text and layout after the designer setup, and mouse
 * movement keeps the text unselectable.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Testap_PC.Properties;
using TORSALIO.Common;

namespace Testap_PC
{
    public partial class frmRules : Form
    {
        public frmRules()
        {
            InitializeComponent();
            this.Icon = ClsPublic.iconCompany;
            this.rtb.Font = new Font("微軟正黑體", 12F);
            this.rtb.Text = Resources.Rules_CARE;
            this.BackgroundImage =   Resources._03_bg_care;
            // These sizes and positions replace the values set by InitializeComponent, so they
            // must come after it. The text box ends at 483 × 433, inside the 500 × 446 client
            // area.
            this.ClientSize = new System.Drawing.Size(500, 446);
            this.pbClose.Location = new System.Drawing.Point(467, 7);
            this.rtb.Location = new System.Drawing.Point(20, 48);
            this.rtb.Size = new System.Drawing.Size(463, 385);
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void rtb_MouseMove(object sender, MouseEventArgs e)
        {
            // Clearing the selection on every mouse move stops drag-highlighting. With ReadOnly
            // and the arrow cursor, the box acts like a static label.
            rtb.DeselectAll();
        }
    }
}
