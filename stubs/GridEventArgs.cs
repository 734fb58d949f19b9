// Stand-in for Syncfusion's GridEventArgs (Syncfusion.JavaScript.Web, a paid library): what a grid server event hands on.
using System;

namespace Syncfusion.JavaScript.Web
{
    public class GridEventArgs : EventArgs
    {
        public string EventType { get; set; }

        public object Arguments { get; set; }
    }
}
