<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="page.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.inner.page" %>
<div id="divEdit" runat="server"> 
            <b>Page</b><br />
            
            <div style="float:left;width:140px;" >Alias:</div>
            <asp:TextBox ID="tbAlias" runat="server" Width="400px" style="float:left;"></asp:TextBox>
            <div style="clear:both;" ></div>
            
            <div style="float:left;width:140px;" >Titel:</div>
            <asp:TextBox ID="tbTitel" runat="server" Width="400px" style="float:left;"></asp:TextBox>
            <div style="clear:both;" ></div>

            <div style="float:left;width:140px;" >AccessLevel:</div>
            <asp:TextBox ID="tbAccessLevel" runat="server" Width="400px" style="float:left;"></asp:TextBox>
            <div style="clear:both;" ></div>
            
            <div style="float:left;width:140px;" >MasterPage:</div>
            <asp:TextBox ID="tbMasterpage" runat="server" Width="400px" style="float:left;"></asp:TextBox>
            <div style="clear:both;" ></div> 
            
            <asp:TextBox ID="tbPageId" runat="server" ReadOnly="True" Visible="False"></asp:TextBox>
            <br /><hr />
            <b>Controls</b><br />
            
            <div style="width:40px;" >Path:</div> 
            <asp:DropDownList ID="ddlControls" runat="server" Width="100%"></asp:DropDownList>   
            
            <div style="width:40px;" >Pos:</div>
            <asp:DropDownList ID="ddlContainer" runat="server" Width="100%"></asp:DropDownList>   

            <div style="width:40px;" >AccessLevel:</div>
            <asp:TextBox ID="tbAccessLevelCtrl" runat="server" Width="40px"></asp:TextBox>
            
            <br /><br />
            
            <asp:HiddenField ID="tbCtrlId" runat="server" />
            <asp:Button ID="btnAddControl" runat="server" Text="Add/Update control" OnClick="btnAddControl_Click" />
            <div>
            <asp:Repeater ID="repCtrl" runat="server">
                <ItemTemplate>
                    <div style="width:400px;border-bottom:solid 1px silver;padding:1px;" >
                        <div style="float:left;width:20px;" ><img src="png.ashx?f=ico.page_white_edit"  alt="Edit" style='cursor:pointer' onclick="<%# Page.ClientScript.GetPostBackEventReference(this, "editCtrl:" + ((MELVALIN.Site.Structure.Control)Container.DataItem).Id) %>"   /></div>
                        <div style="float:left;width:20px;" ><img src="png.ashx?f=ico.page_white_delete"  alt="Delete" style='cursor:pointer' onclick="<%# Page.ClientScript.GetPostBackEventReference(this, "deleteCtrl:" + ((MELVALIN.Site.Structure.Control)Container.DataItem).Id) %>"     /></div>
                        <div style="float:left;width:60px;" ><%# ((MELVALIN.Site.Structure.Control)Container.DataItem).AccessLevel %> </div>
                        <div style="float:left;width:150px;" ><%# ((MELVALIN.Site.Structure.Control)Container.DataItem).Container %> </div>
                        <div style="float:left;" ><%# ((MELVALIN.Site.Structure.Control)Container.DataItem).Path %> </div>
                        <div style="clear:both;" ></div>
                     </div>   
                </ItemTemplate>
            </asp:Repeater>
            </div>
            <asp:Button ID="tbAdd" runat="server" Text="Add page" style="float:right;" OnClick="tbAdd_Click" />   
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" style="float:left;" OnClick="btnCancel_Click" /> 
</div> 
<div id="divDelete" runat="server" visible="false"> 
    Confirm delete<br />
    <asp:Button ID="btnDelete" runat="server" Text="Delete page" OnClick="btnDelete_Click" />  
</div> 

<div id="divConfirm" runat="server" visible="false"> 
    Item is now deleted
</div> 
