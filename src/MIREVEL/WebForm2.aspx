<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm2.aspx.cs" Inherits="WebApplication1.WebForm2" %>
<%@ Register Assembly="Syncfusion.EJ.Web" Namespace="Syncfusion.JavaScript.Web" TagPrefix="ej" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Orders</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:HiddenField ID="autoComp" runat="server" />
        Ship country: <ej:Autocomplete ID="ShipCountry" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <ej:Grid ID="OrdersGrid" runat="server" OnServerEditRow="EditEvents_ServerEditRow" OnServerAddRow="EditEvents_ServerAddRow" OnServerDeleteRow="EditEvents_ServerDeleteRow" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
    <script>
        // Hands the picked country to the server as JSON in autoComp.
        document.getElementById("ShipCountry").onchange = function () {
            var option = document.querySelector("#ShipCountry_list option[value='" + this.value + "']");
            document.getElementById("autoComp").value = option ? JSON.stringify({ text: option.value, ID: option.getAttribute("data-id") }) : "";
        };
    </script>
</body>
</html>
