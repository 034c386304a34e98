<%@ Page Title="Download Attachments" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="downloadAttachment.aspx.cs" Inherits="Employee_downloadAttachment" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<center>
 <div style="font-family:Arial">
    <asp:GridView ID="GridView1" runat="server" BackColor="White" BorderColor="#CC9966"
     BorderStyle="None" BorderWidth="1px" CellPadding="4" 
          AutoGenerateColumns="False" onrowcommand="GridView1_RowCommand">
     <RowStyle BackColor="White" ForeColor="#330099" />
     <Columns>
     <asp:TemplateField HeaderText = "File">
      <ItemTemplate>
                    <asp:LinkButton ID="LinkButton1" CommandName="Download"
                     CommandArgument='<%# Eval("File") %>' runat="server" 
                          Text='<%# Eval("File") %>'></asp:LinkButton>
                </ItemTemplate>
     </asp:TemplateField>
     
        <asp:BoundField DataField="Size" HeaderText="Size in Bytes" />
    </Columns>
     
     <FooterStyle BackColor="#FFFFCC" ForeColor="#330099" />
     <PagerStyle BackColor="#FFFFCC" ForeColor="#330099" HorizontalAlign="Center" />
     <SelectedRowStyle BackColor="#FFCC66" Font-Bold="True" ForeColor="#663399" />
     <HeaderStyle BackColor="#990000" Font-Bold="True" ForeColor="#FFFFCC" />
    
    </asp:GridView>
    
    </div>

</center>
</asp:Content>
