// Stand-in for DevExpress XtraReports (a commercial report renderer that no registry serves): only
// the types and members that Alravio Audit's reports use. Each label is bound to its data member
// in the report's DataSource, and ShowPreview opens a window with the header's picture, the
// report's header labels and, under them, one line per data row with the detail labels' values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public class PaddingInfo
    {
        public int Left, Right, Top, Bottom;
        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        {
            Left = left; Right = right; Top = top; Bottom = bottom;
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    public class StyleUsing
    {
        public bool UseFont = true;
        public bool UseBorderColor = true;
        public bool UseForeColor = true;
    }

    public class XRBinding
    {
        public readonly string PropertyName;
        public readonly string DataMember;
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName;
            DataMember = dataMember;
        }
    }

    public class XRBindingCollection : List<XRBinding>
    {
        public new void AddRange(XRBinding[] bindings) { base.AddRange(bindings); }
    }

    public class XRControl
    {
        public string Name = "";
        public virtual string Text { get; set; }
        public Point Location;
        public Size Size;
        public StyleUsing ParentStyleUsing = new StyleUsing();
        public XRControl() { Text = ""; }
    }

    public class XRLabel : XRControl
    {
        public XtraPrinting.PaddingInfo Padding;
        public readonly XRBindingCollection DataBindings = new XRBindingCollection();

        /// <summary>
        /// The label's text for one row: its bound data member's value, else its own text.
        /// </summary>
        internal string TextFor(DataRow row)
        {
            foreach (XRBinding b in DataBindings)
            {
                if (b.PropertyName != "Text" || row == null) continue;
                string column = b.DataMember.Substring(b.DataMember.LastIndexOf('.') + 1);
                return row.Table.Columns.Contains(column) ? Convert.ToString(row[column]) : "";
            }
            return Text;
        }
    }

    public class XRLine : XRControl { }

    public class XRPictureBox : XRControl
    {
        public Image Image;
    }

    public class XRPageInfo : XRControl { }

    public class XRControlCollection : List<XRControl>
    {
        public new void AddRange(XRControl[] controls) { base.AddRange(controls); }
    }

    public class Band
    {
        public int Height;
        public readonly XRControlCollection Controls = new XRControlCollection();
    }

    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
    public class DetailBand : Band { }

    public class XtraReport : Component, ISupportInitialize
    {
        public object DataSource;
        public readonly List<Band> Bands = new List<Band>();

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        /// <summary>
        /// The rows of the first detail label's table: "Table.Column" names the table of a
        /// DataSet.
        /// </summary>
        List<DataRow> Rows(List<XRLabel> detail)
        {
            List<DataRow> rows = new List<DataRow>();
            DataTable table = DataSource as DataTable;
            foreach (XRLabel l in detail)
                foreach (XRBinding b in l.DataBindings)
                    if (table == null && DataSource is DataSet && b.DataMember.Contains("."))
                        table = ((DataSet)DataSource).Tables[b.DataMember.Substring(0, b.DataMember.LastIndexOf('.'))];
            if (table != null) foreach (DataRow r in table.Rows) rows.Add(r);
            return rows;
        }

        /// <summary>
        /// A window with the header labels, then a line per data row of the detail labels.
        /// </summary>
        public void ShowPreview()
        {
            List<string> lines = new List<string>();
            List<XRLabel> detail = new List<XRLabel>();
            Image picture = null;
            foreach (Band band in Bands)
                foreach (XRControl c in band.Controls)
                {
                    if (band is PageHeaderBand && c is XRPictureBox) picture = picture ?? ((XRPictureBox)c).Image;
                    XRLabel label = c as XRLabel;
                    if (label == null) continue;
                    if (band is DetailBand) detail.Add(label);
                    else if (band is PageHeaderBand && label.Text != "") lines.Add(label.Text);
                }
            lines.Add("");
            foreach (DataRow row in Rows(detail))
            {
                List<string> values = new List<string>();
                foreach (XRLabel l in detail) values.Add(l.TextFor(row));
                lines.Add(string.Join("\t", values.ToArray()));
            }
            Form f = new Form();
            f.Text = "Preview";
            f.Size = new Size(900, 600);
            TextBox box = new TextBox();
            box.Name = "preview";
            box.Multiline = true;
            box.ReadOnly = true;
            box.ScrollBars = ScrollBars.Both;
            box.WordWrap = false;
            box.Dock = DockStyle.Fill;
            box.Font = new Font(FontFamily.GenericMonospace, 9);
            box.Lines = lines.ToArray();
            f.Controls.Add(box);
            if (picture != null)
            {
                PictureBox p = new PictureBox();
                p.Name = "picture";
                p.Image = picture;
                p.Height = picture.Height;
                p.Dock = DockStyle.Top;
                f.Controls.Add(p);
            }
            f.Show();
            box.Select(0, 0);
        }
    }
}
