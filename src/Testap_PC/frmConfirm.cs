/*
 * Shows a borderless, draggable confirmation dialog that fills its labels, photo and ID box from
 * Testap.clsMemberInfo on Load and asks the candidate to tick two checkboxes. The pbCancel picture
 * box doubles as the confirm button: its image and its click outcome depend on whether both boxes
 * are ticked. On confirm, an ID typed by the user is checked locally by checkIDNumber against the
 * member's Language, then sent encrypted to the server by updateID. DialogResult.Yes is set only
 * after that succeeds, or at once when an ID was already on file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Security;
using System.Linq;
using TORSALIO.Common;
using TORSALIO.Security;

namespace Testap_PC
{
    public partial class frmConfirm : Form
    {
        /// <summary>
        /// True between a mouse press and release on the form itself; frmConfirm_MouseMove drags
        /// the window only while this is set.
        /// </summary>
        bool MouseMoveDown = false;
        /// <summary>
        /// Client-area point where the drag began; each MouseMove offsets the window by the
        /// cursor's distance from this point.
        /// </summary>
        Point MouseDownPoint = new Point(0, 0);
        
        public frmConfirm()
        {
            InitializeComponent();
            // The designer size is 500x368; this makes the form 78 px taller, which is why nearly
            // every control below is shifted down by roughly 75 to 84 px.
            this.ClientSize = new Size(500, 446);
            
            pbImage.Location = new Point(pbImage.Location.X - 1, pbImage.Location.Y + 75);
            lbTestRoom.Location = new Point(lbTestRoom.Location.X, lbTestRoom.Location.Y + 78);
            lbGroupName.Location = new Point(lbGroupName.Location.X, lbGroupName.Location.Y + 77);
            lbEmail.Location = new Point(lbEmail.Location.X, lbEmail.Location.Y + 77);
            lbNameOnLicense.Location = new Point(lbNameOnLicense.Location.X, lbNameOnLicense.Location.Y + 77);
            txIdentityCard.Location = new Point(txIdentityCard.Location.X + 6, txIdentityCard.Location.Y + 80);

            lbSubjectTitle.Location = new Point(lbSubjectTitle.Location.X, lbSubjectTitle.Location.Y + 76);
            pbRule.Location = new Point(pbRule.Location.X, pbRule.Location.Y + 80);
            pbPowered.Location = new Point(pbPowered.Location.X, pbPowered.Location.Y + 80);
            cbAgree.Location = new Point(cbAgree.Location.X + 10, cbAgree.Location.Y + 82);
            cbRead.Location = new Point(cbRead.Location.X + 10, cbRead.Location.Y + 84);
            pbCancel.Location = new Point(pbCancel.Location.X - 5, pbCancel.Location.Y + 80);
            // The "1" image variants replace the designer images; the hover and leave handlers
            // also switch between "1" variants, so the idle look stays consistent.
            pbPowered.BackgroundImage = global::Testap_PC.Properties.Resources._02_bt_CCRule1;
            pbRule.BackgroundImage = global::Testap_PC.Properties.Resources._02_bt_testRule1;
            pbCancel.BackgroundImage = global::Testap_PC.Properties.Resources._04_bt_cancel1;
            pbCancel.Size = new Size(142,53 );
            pbPowered.Size = new Size(150,35 );
            pbRule.Size = new Size( 150,35);
            // This second assignment overrides the 142x53 size set three lines above, so the
            // cancel button ends up 150x50.
            pbCancel.Size = new Size(150,50);
            
            lbSubjectTitle.Font = new Font("微軟正黑體", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            cbRead.Font = new Font("微軟正黑體", 12f);
            cbAgree.Font = new Font("微軟正黑體", 12f);
            lbRoomId.Font = new Font("微軟正黑體", 12f);
            lbNameOnLicense.Font = new Font("微軟正黑體", 12f);
            lbEmail.Font = new Font("微軟正黑體", 12f);
            lbGroupName.Font = new Font("微軟正黑體", 12f);
            lbTestRoom.Font = new Font("微軟正黑體", 12f);
            cbSubjectId.Font = new Font("微軟正黑體", 12f);
            txIdentityCard.Font = new Font("微軟正黑體", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));

            // Window text, icon, background and the ID placeholder come from ClsPublic.
            // pbCancel_Click and txIdentityCard_MouseClick compare the box text against that same
            // placeholder string.
            this.Text = ClsPublic.str_CheckTesterData;
            this.Icon = ClsPublic.iconCompany;

            this.BackgroundImage = ClsPublic.imgConfirmBG;
            txIdentityCard.Text = ClsPublic.str_PleaseHereEnterID;

            #region 新Size的Font
            float dx;
            // Reads the screen's horizontal DPI. The Graphics object is released at once because
            // only this number is needed.
            Graphics graphics = this.CreateGraphics();

            dx = graphics.DpiX;
            graphics.Dispose();

            // Above 96 DPI (for example 120 DPI at 125% scaling) the checkbox and ID-box fonts
            // shrink from 12pt to 9.5pt and 10pt so the scaled text still fits the fixed-size
            // controls.
            if (dx > 96) //大於100%，即表示不是標準解析度
            {
                cbRead.Font = new Font("微軟正黑體", 9.5f);
                cbAgree.Font = new Font("微軟正黑體", 9.5f);
                txIdentityCard.Font = new Font("微軟正黑體", 10f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            }
            #endregion
        }

        /// <summary>
        /// MouseMove fires repeatedly while the cursor is over the box; each event reassigns the
        /// hover image, and MouseLeave restores the normal one.
        /// </summary>
        private void pbRule_MouseMove(object sender, MouseEventArgs e)
        {
            pbRule.BackgroundImage = global::Testap_PC.Properties.Resources._02_bt_testRule_hover1;
        }

        private void pbRule_MouseLeave(object sender, EventArgs e)
        {
            pbRule.BackgroundImage = global::Testap_PC.Properties.Resources._02_bt_testRule1;
        }

        private void pbPowered_MouseMove(object sender, MouseEventArgs e)
        {
            pbPowered.BackgroundImage = global::Testap_PC.Properties.Resources._02_bt_CCRule_hover1;
        }

        private void pbPowered_MouseLeave(object sender, EventArgs e)
        {
            pbPowered.BackgroundImage = global::Testap_PC.Properties.Resources._02_bt_CCRule1;
        }

        /// <summary>
        /// Both CheckedChanged handlers run the same test, so the button image is right whichever
        /// box changes last: agree image only when both are ticked, otherwise cancel image.
        /// </summary>
        private void cbAgree_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAgree.Checked == true && cbRead.Checked == true)
            {
                pbCancel.BackgroundImage = global::Testap_PC.Properties.Resources._03_bt_agree1;
            }
            else
            {
                pbCancel.BackgroundImage = global::Testap_PC.Properties.Resources._04_bt_cancel1;
            }
        }

        private void cbRead_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAgree.Checked == true && cbRead.Checked == true)
            {
                pbCancel.BackgroundImage = global::Testap_PC.Properties.Resources._03_bt_agree1;
            }
            else
            {
                pbCancel.BackgroundImage = global::Testap_PC.Properties.Resources._04_bt_cancel1;
            }
        }

        /// <summary>
        /// With both boxes ticked the button confirms; otherwise it cancels. Setting DialogResult
        /// on a modally shown form closes it and hands that value to the caller.
        /// </summary>
        private void pbCancel_Click(object sender, EventArgs e)
        {
            if (cbAgree.Checked == true && cbRead.Checked == true)
            {
                // The box is disabled by frmConfirm_Load only when an ID is already on file, so an
                // enabled box means the user must supply and validate one.
                if(txIdentityCard.Enabled) 
                {
                    // Rejects both an empty box and the untouched placeholder text.
                    if (txIdentityCard.Text == "" || txIdentityCard.Text == ClsPublic.str_PleaseHereEnterID)
                    {
                        MessageBox.Show(ClsPublic.str_PleaseEnterID);
                    }
                    else
                    {
                        // Seeded with the stored sex and birth date; checkIDNumber may overwrite
                        // these entries with values derived from the ID.
                        string[] s = new string[] { Testap.clsMemberInfo.Sex,Testap.clsMemberInfo.Birth };

                        // The member's Language selects the rule set: zh-tw and zh-cn IDs are
                        // checked, and any other language is accepted.
                        bool idCorrect = checkIDNumber(Testap.clsMemberInfo.Language,txIdentityCard.Text, Testap.clsMemberInfo.Birth, ref s);
                        if (idCorrect == false)
                        {
                            MessageBox.Show(ClsPublic.str_IDerror);
                        }
                        else
                        {
                            // The email sent is the one shown in lbEmail, filled from
                            // clsMemberInfo on Load. If the server call fails, updateID has
                            // already shown a message and the dialog stays open.
                            if (updateID(txIdentityCard.Text, lbEmail.Text))
                                this.DialogResult = System.Windows.Forms.DialogResult.Yes;
                        }
                    }
                }                
                else
                {
                    // The ID on file is not checked again here.
                    this.DialogResult = System.Windows.Forms.DialogResult.Yes;
                }
            }
            else
            {
                this.Close();
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }

            
        }


        /// <summary>
        /// 更新身分證號碼
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="Email"></param>
        private bool updateID(string ID, string Email)
        {
            // Checks connectivity first so that an offline machine gets a warning instead of a
            // WebClient exception. Returns true only when the server's decrypted reply starts with
            // "yes".
            if (!ClsPublic.CheckInternet())
            {
                MessageBox.Show(ClsPublic.str_Internet_problem, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else
            {
                try
                {
                    WebClient wb = new WebClient();
                    wb.Proxy = ClsPublic.SwebProxy;
                    string code = "ENCRYPTION_KEY_PLACEHOLDER";

                    string lsPostData = "qstring=";
                    List<string> oItem = new List<string>();

                    // The payload is a two-item list, upper-cased ID then email; the server reads
                    // it by position, so the order matters.
                    oItem.Add(ID.ToUpper());
                    oItem.Add(Email);

                    // The list is serialized, encrypted with a key derived from code by getSHA256,
                    // and Base64-encoded. The reply is decrypted below with the same derived key.
                    string sPostString = Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(oItem), DataCryptor.getSHA256(code)));
                    // Base64 may contain '+', '/' and '='. In a form-encoded body '+' would decode
                    // as a space, so these characters are escaped.
                    lsPostData += UrlEncode(sPostString);

                    wb.Headers.Add("User-Agent", "Mozilla/5.0 (Windows; U; Windows NT 5.2; zh-TW; rv:1.9.1.5) Gecko/20091102 Firefox/3.5.5");
                    wb.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                    // 送出網頁
                    string lsResult = Encoding.UTF8.GetString(wb.UploadData(ClsPublic.BasicUrl + "Mobile/1ICTIDUpdate.aspx", "POST", Encoding.UTF8.GetBytes(lsPostData)));

                    // 接收網頁
                    List<string> colqueryValues = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(System.Convert.FromBase64String(lsResult), DataCryptor.getSHA256(code)));

                    bool result = false;
                    // An empty reply list leaves result false, so it is reported as an error like
                    // any non-"yes" answer.
                    if (colqueryValues.Count > 0)
                    {
                        if (colqueryValues[0] == "yes") result = true; else result = false;
                    }
                    // On failure every returned item is joined with spaces into the message, so
                    // any reason the server gives is shown to the user.
                    if (!result) MessageBox.Show(ClsPublic.str_ComeError + string.Join(" ", colqueryValues));
                    return result;
                }
                catch (Exception ex)
                {
                    // Network, Base64, decryption or cast failures all end here and count as a
                    // failed update.
                    MessageBox.Show(ClsPublic.str_ComeError + ex.Message);
                    return false;
                }
            }
        }


        /// <summary>
        /// Percent-escapes only the three non-alphanumeric Base64 characters: "ab+/=" becomes
        /// "ab%2B%2F%3D". Any other character passes through unchanged.
        /// </summary>
        public string UrlEncode(string FileData)
        {
            FileData = FileData.Replace("+", "%2B");
            FileData = FileData.Replace("/", "%2F");
            FileData = FileData.Replace("=", "%3D");
            FileData = FileData.Replace("+", "%2b");
            FileData = FileData.Replace("/", "%2f");
            FileData = FileData.Replace("=", "%3d");
            
            return FileData;
        }

        /// <summary>
        /// 依據身分證號碼規則來判斷是否為合法的身分證號碼
        /// </summary>
        /// <param name="sCountry">國別</param>
        /// <param name="sID">身分證號碼</param>
        /// <param name="sBirth">出生年月日</param>
        /// <param name="arrData">性別、出生年月日</param>
        /// <returns></returns>
        public static bool checkIDNumber(string sCountry,string sID, string sBirth,ref string[] arrData)
        {
            // Upper-casing makes letter lookups and an 18-digit "x" check character
            // case-insensitive; lower-casing lets "zh-TW" match "zh-tw".
            sID = sID.ToUpper();
            sCountry = sCountry.ToLower();
            try
            {
                //檢查身分證號碼的長度是否正確
                if (sID.Length < 8)
                    return false;

                // Taiwan rule: exactly 10 characters. The leading letter becomes two digits from
                // the table, and the weighted sum must end in 0. If the second character is A–F, a
                // separate check-digit rule is used.
                if (sCountry.Equals("zh-tw")) //為台灣人
                {
                    if (sID.Length == 10)
                    {
                        //準備地方、性別的Array 
                        System.Collections.Generic.Dictionary<string, int> data =
                            new System.Collections.Generic.Dictionary<string, int>(){
                                {"A",10},{"B",11},{"C",12},{"D",13},{"E",14},{"F",15},{"G",16},{"H",17},
                    {"I",34},{"J",18},{"K",19},{"M",21},{"N",22},{"O",35},{"P",23},{"Q",24},
                    {"T",27},{"U",28},{"V",29},{"W",32},{"X",30},{"Z",33},{"L",20},{"R",25},
                    {"S",26},{"Y",31} 
                };

                        // Eleven weights for the 11 digits produced by expanding the leading
                        // letter; the second branch uses only the first ten.
                        int[] mWeight = new int[]{ 1,9,8,7,6,5,4,3,2,1,1};

                        //如果第二個英文字母為A-F,則為外國人的身分證號碼
                        if (new string[6] { "A", "B", "C", "D", "E", "F" }.Contains(sID.Substring(1, 1)))
                        {
                            //外籍身分證
                            sID = data[sID.Substring(0, 1)].ToString() + data[sID.Substring(1, 1)].ToString().Substring(1, 1) + sID.Substring(2);

                            // The second letter contributes only the last digit of its code.
                            // Example "AC12345678": A=10, C=12 gives "10212345678". The first ten
                            // digits weighted sum to 101, last digit 1, so the check digit must be
                            // 9; the final 8 fails.
                            int iTotal = 0;
                            for (int i = 0; i < mWeight.Length - 1; i++)
                            {
                                iTotal += (Convert.ToInt32(sID.Substring(i, 1)) * mWeight[i]);
                            }

                            // Takes the units digit of the total through its string form,
                            // equivalent to iTotal % 10 for the non-negative totals here.
                            int iLastDigit = Convert.ToInt32(iTotal.ToString().Substring(iTotal.ToString().Length - 1, 1));

                            // A units digit of 0 maps to 10, so the expected check digit stays
                            // single: 10 - 10 = 0.
                            if (((10 - ((iLastDigit == 0 ) ? 10 : iLastDigit)).ToString() ).Equals(sID.Substring(10, 1)))
                            {
                                // Position 2 of the expanded string is the digit derived from the
                                // second letter; even gives "M", odd gives "F".
                                arrData[0] = Convert.ToInt32((sID.Substring(2, 1))) % 2 == 0 ? "M" : "F";
                                arrData[1] = sBirth;

                                return true;
                            }
                        }
                        else
                        {
                            //本國人身分證
                            sID = data[sID.Substring(0, 1)].ToString() + sID.Substring(1);

                            // Example "A123456789" expands to "10123456789". Weighted with
                            // 1,9,8,7,6,5,4,3,2,1,1 the sum is 130; since 130 % 10 == 0 the ID is
                            // valid.
                            int iTotal = 0;
                            for (int i = 0; i < mWeight.Length; i++)
                            {
                                iTotal += (Convert.ToInt32(sID.Substring(i, 1)) * mWeight[i]);
                            }

                            if (iTotal % 10 == 0)
                            {
                                // Position 2 is the original second character; "1" gives "M",
                                // anything else "F".
                                arrData[0] = sID.Substring(2, 1).Equals("1") ? "M" : "F";
                                arrData[1] = sBirth;

                                return true;
                            }
                        }
                    }

                    return false;
                }
                else if (sCountry.Equals("zh-cn")) //為大陸人
                {
                    // Mainland rule: 15 or 18 digits. The first two digits must be a key in the
                    // region table, and the embedded date must parse.
                    if (sID.Length == 15 || sID.Length == 18) //大陸人有兩種格式的身分證號碼
                    {
                        //檢查是否為合法的大陸人身分證號碼
                        System.Collections.Generic.Dictionary<int, string> provinces =
                        new System.Collections.Generic.Dictionary<int, string>() {
                                {11 ,"北京"},{12, "天津"},{13, "河北"},{14, "山西"},{15, "內蒙古"},{21, "遼寧"},{22, "吉林"},{23, "黑龍江 "},
                                {31,"上海"}, {32, "江蘇"},{33, "浙江"},{34, "安徽"},{35, "福建"},{36, "江西"},{37, "山東"},{41, "河南"},
                                {42, "湖北 "},
                                {43, "湖南"},{44, "廣東"},{45, "廣西"},{46, "海南"}, {50, "重慶"},{51, "四川"},{52, "貴州"},{53, "雲南"},
                                {54, "西藏 "},{61, "陝西"},{62, "甘肅"},{63, "青海"},{64, "寧夏"},{65, "新疆"},{71, "臺灣"},{81, "香港"},
                                {82, "澳門"}, {91, "國外"}
                            };


                        if (provinces.ContainsKey(Convert.ToInt32(sID.Substring(0, 2))))
                        {
                            if (sID.Length == 15)
                            {
                                // Old 15-digit form: a two-digit year at positions 6–7, assumed to
                                // be 19xx, then month and day. Example "...850317..." gives
                                // 1985/03/17.
                                int iYear = Convert.ToInt32(sID.Substring(6, 2)) + 1900;
                                int iMonth = Convert.ToInt32(sID.Substring(8, 2));
                                int iDay = Convert.ToInt32(sID.Substring(10, 2));

                                DateTime dtBirth;
                                // An impossible date such as month 13 or day 32 fails TryParse,
                                // and the method returns false.
                                if (DateTime.TryParse(string.Format("{0}/{1}/{2}", iYear, iMonth.ToString("00"), iDay.ToString("00")), out dtBirth))
                                {
                                    // The last digit decides sex: odd "M", even "F". The parsed
                                    // date replaces the stored birth date in arrData.
                                    arrData[0] = Convert.ToInt32(sID.Substring(14)) % 2 == 0 ? "F" : "M";
                                    arrData[1] = dtBirth.ToString("yyyy/MM/dd");
                                    return true;
                                }
                            }
                            else if (sID.Length == 18)
                            {
                                // 18-digit form: a four-digit year at positions 6–9, month at
                                // 10–11 and day at 12–13.
                                int iYear = Convert.ToInt32(sID.Substring(6, 4));
                                int iMonth = Convert.ToInt32(sID.Substring(10, 2));
                                int iDay = Convert.ToInt32(sID.Substring(12, 2));

                                DateTime dtBirth;
                                if (DateTime.TryParse(string.Format("{0}/{1}/{2}", iYear, iMonth.ToString("00"), iDay.ToString("00")), out dtBirth))
                                {
                                    //檢查身分證號碼是否符合規定，由於大陸的身分證號碼是採用Mod 11,2來檢查，因此寫法會和台灣、香港的有所不同
                                    int[] mSpan = new int[]{ 7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2 };

                                    // The first 17 digits are weighted by mSpan. A non-digit among
                                    // them makes Convert throw, and the outer catch turns that
                                    // into false.
                                    int iTotal = 0;
                                    for (int i = 0; i < mSpan.Length; i++)
                                    {
                                        iTotal += (Convert.ToInt32(sID.Substring(i, 1)) * mSpan[i]);
                                    }

                                    // The remainder 0–10 indexes strJudge for the expected final
                                    // character. Example: a total of 100 gives 100 % 11 = 1, so
                                    // the ID must end in "0"; a remainder of 2 requires "X".
                                    int Y = iTotal % 11;

                                    string[] strJudge = new string[] { "1", "0", "X", "9", "8", "7", "6", "5", "4", "3", "2" };


                                    if (sID.Substring(17, 1) == strJudge[Y])
                                    {
                                        // The 17th digit (index 16) decides sex: odd "M", even
                                        // "F".
                                        arrData[0] = Convert.ToInt32(sID.Substring(16, 1)) % 2 == 0 ? "F" : "M";
                                        arrData[1] = dtBirth.ToString("yyyy/MM/dd");
                                        return true;
                                    }
                                    else
                                        return false;
                                }
                            }
                        }
                    }
                    else
                        return false;
                }
                else
                { //為其他國家，可自行增加其他國家的身分證號碼檢查規則
                    // Languages other than zh-tw and zh-cn accept any ID of at least 8 characters.
                    return true;
                }
            }
            catch (Exception ex)
            {
            }

            // Reached when a check fails, or when any exception is swallowed above, such as a
            // non-digit character or a letter missing from the table.
            return false;
        }

        /// <summary>
        /// Copies the member's details into the controls. The photo arrives as Base64; an empty
        /// string decodes to an empty array, and BufferToImage then returns null, leaving the box
        /// blank.
        /// </summary>
        private void frmConfirm_Load(object sender, EventArgs e)
        {
            lbTestRoom.Text = Testap.clsMemberInfo.RoomName;
            lbGroupName.Text = Testap.clsMemberInfo.ExaminationGroupName;
            lbRoomId.Text = Testap.clsMemberInfo.RoomId ;
            lbEmail.Text = Testap.clsMemberInfo.Email;
            lbNameOnLicense.Text = Testap.clsMemberInfo.NameOnLicense;
            pbImage.Image = BufferToImage(Convert.FromBase64String(Testap.clsMemberInfo.Picture));
            
            lbSubjectTitle.Text = Testap.clsMemberInfo.SubjectName;
            // Subject names longer than 35 characters drop from 12pt bold to 9pt to fit the label.
            if (Testap.clsMemberInfo.SubjectName.Length > 35) lbSubjectTitle.Font = new Font("微軟正黑體", 9f);
            
            // A stored ID is shown read-only; the disabled state is what makes pbCancel_Click skip
            // validation and the server update.
            if (Testap.clsMemberInfo.IdentityCard != "")
            {
                txIdentityCard.Text = Testap.clsMemberInfo.IdentityCard;
                txIdentityCard.Enabled = false;
            }
        }

        /// <summary>
        /// 將Base64String轉為Image的方法
        /// </summary>
        /// <param name="Buffer">Base64String byte[]</param>
        /// <returns>Image</returns>
        public Image BufferToImage(byte[] Buffer)
        {
            // Returns null instead of failing for null or empty input.
            if (Buffer == null || Buffer.Length == 0) { return null; }
            Image oImage = null;
            Bitmap oBitmap = null;
            try
            {
                MemoryStream oMemory = new MemoryStream(Buffer);
                //設定資料流位置
                oMemory.Position = 0;
                // Image.FromStream needs its stream for the image's whole lifetime, so the image
                // is copied into an independent Bitmap before the stream and the first image are
                // disposed.
                oImage = Image.FromStream(oMemory);
                oBitmap = new Bitmap(oImage);
                oImage.Dispose();
                oMemory.Dispose();
            }
            catch
            {
                throw;
            }
            return oBitmap;
        }

        /// <summary>
        /// The hover image follows the same both-ticked rule as the idle image, so hovering never
        /// shows the wrong action.
        /// </summary>
        private void pbCancel_MouseMove(object sender, MouseEventArgs e)
        {
            if (cbAgree.Checked == true && cbRead.Checked == true)
            {
                pbCancel.BackgroundImage = global::Testap_PC.Properties.Resources._03_bt_agree_hover1;
            }
            else
            {
                pbCancel.BackgroundImage = global::Testap_PC.Properties.Resources._04_bt_cancel_hover1;
            }
        }

        private void pbCancel_MouseLeave(object sender, EventArgs e)
        {
            if (cbAgree.Checked == true && cbRead.Checked == true)
            {
                pbCancel.BackgroundImage = global::Testap_PC.Properties.Resources._03_bt_agree1;
            }
            else
            {
                pbCancel.BackgroundImage = global::Testap_PC.Properties.Resources._04_bt_cancel1;
            }
        }
        

        /// <summary>
        /// Both buttons open their forms modally, so this dialog waits until they are closed.
        /// </summary>
        private void pbRule_Click(object sender, EventArgs e)
        {
            frmRules frmRules = new frmRules();
            frmRules.ShowDialog();
        }

        private void pbPowered_Click(object sender, EventArgs e)
        {
            frmMustRead frmNote = new frmMustRead();
            frmNote.ShowDialog();
        }

        /// <summary>
        /// Clears the placeholder only on the first click while it is still showing, and switches
        /// the text from red to black for real input.
        /// </summary>
        private void txIdentityCard_MouseClick(object sender, MouseEventArgs e)
        {
            if (txIdentityCard.Text == ClsPublic.str_PleaseHereEnterID)
            {
                txIdentityCard.Text = "";
                txIdentityCard.ForeColor = Color.Black ;
            }
        }

        /// <summary>
        /// The four label Click handlers below are attached in the designer and do nothing.
        /// </summary>
        private void lbTestRoom_Click(object sender, EventArgs e)
        {

        }

        private void lbGroupName_Click(object sender, EventArgs e)
        {

        }

        private void lbEmail_Click(object sender, EventArgs e)
        {

        }

        private void lbNameOnLicense_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Lets the borderless window be dragged by its background. Presses on child controls go to
        /// those controls, not to this handler.
        /// </summary>
        private void frmConfirm_MouseDown(object sender, MouseEventArgs e)
        {
            MouseMoveDown = true;
            MouseDownPoint = e.Location;
        }

        private void frmConfirm_MouseMove(object sender, MouseEventArgs e)
        {
            if (MouseMoveDown)
            {
                // The window moves with the cursor, so each event applies only the new movement.
                // Example: pressed at (50,20), cursor now at (53,25), the form shifts by (3,5).
                this.Location = new Point(this.Location.X + (e.Location.X - MouseDownPoint.X), this.Location.Y + (e.Location.Y - MouseDownPoint.Y));
            }
        }

        private void frmConfirm_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag; later MouseMove events no longer move the window.
            MouseMoveDown = false;
        }

        
    }
}
