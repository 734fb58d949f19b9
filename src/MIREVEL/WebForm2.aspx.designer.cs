namespace WebApplication1
{
    public partial class WebForm2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.HiddenField autoComp;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::Syncfusion.JavaScript.Web.Autocomplete ShipCountry;

        protected global::Syncfusion.JavaScript.Web.Grid OrdersGrid;
    }
}
