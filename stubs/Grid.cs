// Stand-in for Syncfusion's Grid (Syncfusion.JavaScript.Web, a paid library). It shows the bound records as a
// table, a column a public property, the first of them the key and read-only; Save, Delete and Add post the row's
// fields back as JSON and raise ServerEditRow, ServerDeleteRow or ServerAddRow.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Syncfusion.JavaScript.Web
{
    /// <summary>
    /// Renders bound records as a plain table of inputs, a column per public property, and posts a
    /// row back as JSON to raise the matching server event; unlike Syncfusion's grid, it takes no
    /// column, toolbar or edit settings.
    /// </summary>
    public class Grid : DataBoundControl, IPostBackEventHandler
    {
        List<object> records = new List<object>();

        public event EventHandler<GridEventArgs> ServerEditRow;

        public event EventHandler<GridEventArgs> ServerAddRow;

        public event EventHandler<GridEventArgs> ServerDeleteRow;

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Table; }
        }

        protected override void PerformDataBinding(IEnumerable data)
        {
            records = data.Cast<object>().ToList();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Makes the page render __doPostBack, which the buttons call.
            Page.ClientScript.GetPostBackEventReference(this, "");
            Page.ClientScript.RegisterClientScriptBlock(typeof(Grid), "post", "function ejGridPost(button, eventType, id) { var data = {};"
                + " button.parentNode.parentNode.querySelectorAll('[data-f]').forEach(function (e) { data[e.dataset.f] = e.type == 'number' ? +e.value : e.value; });"
                + " __doPostBack(id, JSON.stringify({ eventType: eventType, data: data })); }", true);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // With no records it renders nothing, not even the Add row, where Syncfusion's grid
            // shows an empty-records message.
            if (records.Count == 0)
            {
                return;
            }
            PropertyInfo[] properties = records[0].GetType().GetProperties();
            writer.Write("<tr>" + string.Concat(properties.Select(p => "<th>" + p.Name + "</th>")) + "<th></th></tr>");
            foreach (object record in records)
            {
                RenderRow(writer, properties, record, Button("Save", "endEdit") + Button("Delete", "endDelete"));
            }
            RenderRow(writer, properties, null, Button("Add", "endAdd"));
        }

        void RenderRow(HtmlTextWriter writer, PropertyInfo[] properties, object record, string buttons)
        {
            writer.Write("<tr>");
            foreach (PropertyInfo p in properties)
            {
                writer.Write("<td><input data-f=\"{0}\" type=\"{1}\" value=\"{2}\"{3} /></td>", p.Name,
                    p.PropertyType == typeof(int) ? "number" : "text",
                    record == null ? "" : HttpUtility.HtmlAttributeEncode(Convert.ToString(p.GetValue(record, null))),
                    record != null && p == properties[0] ? " readonly" : "");
            }
            writer.Write("<td>" + buttons + "</td></tr>");
        }

        string Button(string text, string eventType)
        {
            return string.Format("<input type=\"button\" value=\"{0}\" onclick=\"ejGridPost(this, '{1}', '{2}')\" />", text, eventType, UniqueID);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            Dictionary<string, object> arguments = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(eventArgument);
            GridEventArgs e = new GridEventArgs { EventType = (string)arguments["eventType"], Arguments = arguments };
            EventHandler<GridEventArgs> handler = e.EventType == "endEdit" ? ServerEditRow : e.EventType == "endAdd" ? ServerAddRow : ServerDeleteRow;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
