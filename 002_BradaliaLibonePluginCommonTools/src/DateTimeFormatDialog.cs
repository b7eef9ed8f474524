/*
 * Lists the current date and time in several fixed formats and returns the chosen one as text. The
 * constructor captures one timestamp and fills the list box. DateValue is read after the dialog
 * closes. A double-click acts as the OK button, whose OK result closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bradalia.Libone.Plugin.CommonTools
{
    public partial class DateTimeFormatDialog : Form
    {
        DateTime now;
        public DateTimeFormatDialog()
        {
            InitializeComponent();
            // Taken once, so every listed format shows the same instant even if the dialog stays
            // open.
            now = DateTime.Now;
            InitDateTimeListBox();
        }

        internal string DateValue
        {
            get
            {
                object item = lbx_dateTime.SelectedItem;
                // With nothing selected, the first format is returned.
                if (item == null && lbx_dateTime.Items.Count > 0)
                {
                    return lbx_dateTime.Items[0].ToString();
                }

                return item.ToString();
            }
        }

        private void InitDateTimeListBox()
        {
            // The weekday character is picked by the DayOfWeek number, with Sunday as 0, so a
            // Friday (5) takes the sixth character. The morning or afternoon prefix depends on
            // Hour >= 12, so 16:19:09 gets the afternoon prefix followed by "4:19:9".
            string[] items = {
                now.ToString("yyyy-M-d"),//2007-12-21   
                now.ToString("yy-M-d"),//07-12-21   
                now.ToString("yy-MM-dd"),//07-12-21   
                now.ToString("yyyy-MM-dd"),//2007-12-21   
                now.ToString("yyyy年M月d日"),//2007年12月21日   
                now.ToString("yyyy MM dd"),//2007 12 21   
                "星期" + ("日一二三四五六".Substring((int)now.DayOfWeek, 1)) + " " + now.ToString("yyyy MM dd"),//星期五 2007 12 21   
                "星期" + ("日一二三四五六".Substring((int)now.DayOfWeek, 1)) + " " + now.ToString("yyyy年M月d日"),//星期五 2007年12月21日   
                now.ToString("HH:mm:ss"),//16:19:09     
                ((now.Hour >= 12) ? "下午 " : "上午 ") + now.ToString("h:m:s"),//下午 4:19:9   
                ((now.Hour >= 12) ? "下午 " : "上午 ") + now.ToString("hh:mm:ss")// 下午 04:19:09   
            };
            lbx_dateTime.Items.AddRange(items);
        }

        private void lbx_dateTime_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.btn_ok.PerformClick();
        }
    }
}
