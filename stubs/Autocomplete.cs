// Stand-in for Syncfusion's Autocomplete (Syncfusion.JavaScript.Web, a paid library): a text input whose
// suggestions, in a datalist, are the bound items' DataTextField values, each with its DataUniqueKeyField value in data-id.
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Syncfusion.JavaScript.Web
{
    public class Autocomplete : DataBoundControl
    {
        string options = "";

        public string DataTextField { get; set; }

        public string DataUniqueKeyField { get; set; }

        protected override void PerformDataBinding(IEnumerable data)
        {
            StringBuilder builder = new StringBuilder();
            foreach (object item in data)
            {
                builder.AppendFormat("<option value=\"{0}\" data-id=\"{1}\"></option>",
                    HttpUtility.HtmlAttributeEncode(Value(item, DataTextField)), HttpUtility.HtmlAttributeEncode(Value(item, DataUniqueKeyField)));
            }
            options = builder.ToString();
        }

        // Reads a public field, such as Countries' text and ID, or else a property.
        static string Value(object item, string name)
        {
            FieldInfo field = item.GetType().GetField(name);
            return field != null ? Convert.ToString(field.GetValue(item)) : DataBinder.Eval(item, name, "{0}");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<input id=\"{0}\" list=\"{0}_list\" /><datalist id=\"{0}_list\">{1}</datalist>", ClientID, options);
        }
    }
}
