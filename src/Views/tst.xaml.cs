/*
 * Test page: one button shows InsertData's result in lbl, and the other appends the ID of each
 * item from getData to lblres.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Doaa.Base;
using Doaa.Models;
namespace Doaa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tst : ContentPage
    {
        public tst()
        {
            InitializeComponent();
        }

        private void Btn_Clicked(object sender, EventArgs e)
        {
            DoaaBLL BLL = new DoaaBLL();
            lbl.Text=BLL.InsertData().ToString();
        }

        private void Btn2_Clicked(object sender, EventArgs e)
        {
            DoaaBLL BLL = new DoaaBLL();
            foreach(Doaa.Models.Doaa s in BLL.getData())
            {
                // IDs are joined with no separator, and text from earlier clicks stays, so each
                // click makes it longer.
                lblres.Text = lblres.Text + s.ID.ToString();
            }
        }
    }
}
