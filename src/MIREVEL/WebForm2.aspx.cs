/*
 * Keeps a list of orders in session state and shows it in a Syncfusion grid whose server-side
 * edit, add and delete events change that list. On each load the page either seeds 48 orders on
 * the first visit or reuses the session list. It then binds the list, stores it back, and fills
 * the country autocomplete with three fixed entries. Edit events go through EditAction, which
 * finds rows by OrderID, changes the session list in place, writes it back and rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Syncfusion.JavaScript.Web;
using System.Data;
using System.Web.Script.Serialization;

namespace WebApplication1
{
    public partial class WebForm2 : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, postbacks included, so the grid and autocomplete are rebound
        /// before any grid event handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            BindDataSource();
            bindcountry();
            // When the session already held the list, order is that same instance, so this write
            // changes nothing; on a first visit it saves the newly seeded orders.
            Session["DialogDataSource"] = order;

        }
        /// <summary>
        /// Filled by BindDataSource, which must run before Page_Load saves it to session.
        /// </summary>
        List<Orders> order = new List<Orders>();
        private void BindDataSource()
        {
            if (Session["DialogDataSource"] == null)
            {
                // Seeds 8 rounds of 6 orders, giving 48 rows with IDs 10644 to 10691; the first
                // round uses 10644 to 10649 and count then rises by 6 each round.
                int count = 10643;

                for (int j = 1; j < 9; j++)
                {

                    order.Add(new Orders(count + 1, "Alfreds Futterkiste ", "Germany"));
                    order.Add(new Orders(count + 2, "Ana Trujillo Emparedados y helados", "Mexico"));
                    order.Add(new Orders(count + 3, "Antonio Moreno Taquería", "Mexico"));
                    order.Add(new Orders(count + 4, "Around the Horn", "UK"));
                    order.Add(new Orders(count + 5, "Berglunds snabbköp", "Sweden"));
                    order.Add(new Orders(count + 6, "Blondel père et fils", "France"));
                    count += 6;
                }
            }
            else
            {
                // Reuses the session list by reference, so later changes to order also change the
                // stored list.
                order = (List<Orders>)Session["DialogDataSource"];
            }


            OrdersGrid.DataSource = order;
            OrdersGrid.DataBind();
        }
        /// <summary>
        /// Marked serializable so instances can be serialized when session state stores them out of
        /// process.
        /// </summary>
        [Serializable]
        public class Orders
        {
            /// <summary>
            /// Used by EditAction to build placeholder and new orders before their properties are
            /// set.
            /// </summary>
            public Orders()
            {

            }
            public Orders(int orderId, string shipName, string shipCountry)
            {
                OrderID = orderId;
                ShipCountry = shipCountry;
                ShipName = shipName;
            }

            private int _OrderID;
            public int OrderID
            {
                get { return this._OrderID; }
                set { this._OrderID = value; }
            }
            private string _ShipCountry;
            public string ShipCountry
            {
                get { return this._ShipCountry; }
                set { this._ShipCountry = value; }
            }
            private string _ShipName;
            public string ShipName
            {
                get { return this._ShipName; }
                set { this._ShipName = value; }
            }
        }
        [Serializable]
        class Countries
        {
            public string text;
            public string ID;
        }

        /// <summary>
        /// The field names text and ID must match DataTextField and DataUniqueKeyField below,
        /// because binding reads them by name.
        /// </summary>
        private void bindcountry()
        {
            List<Countries> DataSource = new List<Countries>();

            DataSource.Add(new Countries { text = "Austria", ID = "100001" });
            DataSource.Add(new Countries { text = "Australia", ID = "20002" });
            DataSource.Add(new Countries { text = "Bangladesh", ID = "300003" });
            ShipCountry.DataSource = DataSource;
            ShipCountry.DataTextField = "text";
            ShipCountry.DataUniqueKeyField = "ID";
            ShipCountry.DataBind();
        }
       

        protected void EditEvents_ServerEditRow(object sender, GridEventArgs e)
        {
            string value = autoComp.Value;

            JavaScriptSerializer JSserialize = new JavaScriptSerializer();
            object lstSerialize = JSserialize.Deserialize<Object>(value);

            // Arguments must be a string-keyed dictionary whose "data" entry holds the row's
            // column values.
            EditAction(e.EventType, ((Dictionary<string, object>)e.Arguments)["data"]);
        }
        protected void EditEvents_ServerAddRow(object sender, GridEventArgs e)
        {
            string value = autoComp.Value;

            JavaScriptSerializer JSserialize = new JavaScriptSerializer();
            object lstSerialize = JSserialize.Deserialize<Object>(value);

            EditAction(e.EventType, ((Dictionary<string, object>)e.Arguments)["data"]);
        }
        /// <summary>
        /// A delete needs only the row data, since EditAction finds the row by its OrderID.
        /// </summary>
        protected void EditEvents_ServerDeleteRow(object sender, GridEventArgs e)
        {
            EditAction(e.EventType, ((Dictionary<string, object>)e.Arguments)["data"]);

        }
        /// <summary>
        /// eventType picks one branch: endEdit, endAdd or endDelete. Any other value changes
        /// nothing, but the list is still saved and the grid rebound.
        /// </summary>
        protected void EditAction(string eventType, object record)
        {

            List<Orders> cart = Session["DialogDataSource"] as List<Orders>;
            var gridEdit = record as Dictionary<string, object>;

            if (eventType == "endEdit")
            {
                
                Orders Edit = new Orders();
                foreach (KeyValuePair<string, object> keyval in gridEdit)
                {
                    if (keyval.Key == "OrderID")
                    {
                        // The (int) cast requires the value to be a boxed int. The match is the
                        // stored instance, so setting its properties edits the session list
                        // directly. OrderID must be enumerated before ShipCountry and ShipName, or
                        // those values land on the placeholder.
                        Edit = cart.Where(p => p.OrderID == (int)keyval.Value).FirstOrDefault<Orders>();

                        Edit.OrderID = Convert.ToInt32(keyval.Value);
                    }

                    else if (keyval.Key == "ShipCountry")
                    {
                        Edit.ShipCountry = Convert.ToString(keyval.Value);
                    }
                    else if (keyval.Key == "ShipName")
                    {
                        Edit.ShipName = Convert.ToString(keyval.Value);
                    }
                }
            }
            if (eventType == "endAdd")
            {
                Orders New = new Orders();

                foreach (KeyValuePair<string, object> keyval in gridEdit)
                {
                    if (keyval.Key == "OrderID")
                    {
                        New.OrderID = Convert.ToInt32(keyval.Value);
                    }

                    else if (keyval.Key == "ShipCountry")
                    {
                        New.ShipCountry = Convert.ToString(keyval.Value);
                    }
                    else if (keyval.Key == "ShipName")
                    {
                        New.ShipName = Convert.ToString(keyval.Value);
                    }
                }

                // Inserted at index 0 so the new order shows as the first row.
                cart.Insert(0, New);
            }
            if (eventType == "endDelete")
            {
                Orders Edit = new Orders();
                foreach (KeyValuePair<string, object> keyval in gridEdit)
                {
                    if (keyval.Key == "OrderID")
                    {
                        // If no order matches, FirstOrDefault gives null and Remove leaves the
                        // list unchanged.
                        Edit = cart.Where(p => p.OrderID == (int)keyval.Value).FirstOrDefault<Orders>();
                        cart.Remove(Edit);
                    }
                }
            }
            // Writes the list back and rebinds so the grid shows the change in this response.
            Session["DialogDataSource"] = cart;
            OrdersGrid.DataSource = cart;
            OrdersGrid.DataBind();
        }

    }
}
