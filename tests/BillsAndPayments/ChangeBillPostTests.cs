/*
 * Tests the bill-post dialog. The first test seeds a bill and its service line into a new database
 * file with raw SQL. It then sets the form's private connection and user through reflection,
 * changes the price and checks that OK writes it to the stored row. The second test runs the
 * amount box's Leave handler directly on bad input, with no database at all.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Tests.Support;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class ChangeBillPostTests
    {
        /// <summary>
        /// Binds public and private instance members, for the fields and handlers the tests reach
        /// behind the form's public surface.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Creates an instance of a type nested in ChangeBillPost by its name, then sets public
        /// fields from name/value pairs; ("UserName", "test") sets UserName to "test". An odd count
        /// of arguments makes fieldsAndValues[i + 1] throw.
        /// </summary>
        static object New(string nested, params object[] fieldsAndValues)
        {
            object o = Activator.CreateInstance(typeof(ChangeBillPost).GetNestedType(nested, BindingFlags.NonPublic | BindingFlags.Public));
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                o.GetType().GetField((string)fieldsAndValues[i]).SetValue(o, fieldsAndValues[i + 1]);
            return o;
        }

        /// <summary>
        /// Opens its own connection for each call and gives the first column of the first row. The
        /// inserts give null, and the read-back gives the stored value.
        /// </summary>
        static object Scalar(string file, string sql)
        {
            using (var c = new SqlConnection(SqlServerStandIn.ConnectionString(file)))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        [Fact]
        public void OkSavesTheChangedServiceLineOfTheBill()
        {
            string file = SqlServerStandIn.NewDatabaseFile();
            string now = "'2024-01-01'";
            // The form is later given billID "1", which matches this row only because it is the
            // first bill in the new file.
            Scalar(file, "INSERT INTO Bill (Active,Accounted,BillDate,Billed,BillNumber,Collect,Comment,Currency,CustomerID,DueDate,LastBill,LateFee,OCR,OfferID,Paid,PayDate,TermDeliveryID,TermID,Terminated,TotalAmount,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,0," + now + ",1,1001,0,'','SEK',1," + now + ",0,0,'',0,0," + now + ",0,0,0,125," + now + "," + now + ",'test','test')");
            Scalar(file, "INSERT INTO ServicePost (Active,Amount,BillDate,BillID,Description,Discount,Number,OrderServiceID,Price,TemplateServiceID,VatPercent,VatText,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,2," + now + ",1,'Support',0,7,0,100,0,25,''," + now + "," + now + ",'test','test')");
            // The bill id and post number 7, with the Service type, select the ServicePost row
            // inserted just above.
            var form = new ChangeBillPost { boolLoadFinished = true, billID = "1", postNumber = "7", currentPostType = ChangeBillPost.PostType.Service };
            // The connection settings point the form at the same file that the rows went into.
            typeof(ChangeBillPost).GetField("databaseConnection2", Any).SetValue(form, New("DatabaseConnections",
                "DataSource", SqlServerStandIn.DataSource, "FileName", file, "WindowsAuthentication", false,
                "IntegratedSecurity", false, "UserInstance", false, "Username", "test", "Password", "test"));
            typeof(ChangeBillPost).GetField("loggedInUser", Any).SetValue(form, New("Users2", "UserName", "test"));
            using (form)
            {
                form.Show();
                Application.DoEvents();
                var price = (TextBox)form.Controls.Find("textBoxPrice", true)[0];
                Assert.Equal("Support", form.Controls.Find("textBoxDescription", true)[0].Text);
                // Only the start of the price is checked, because its text may carry decimals.
                Assert.StartsWith("100", price.Text);
                Assert.False(form.buttonOK.Enabled);
                Assert.False(form.valueChanged);
                price.Text = "150";
                // Editing the price is what enables OK; before that it was off and valueChanged
                // false.
                Assert.True(form.buttonOK.Enabled);
                form.buttonOK.PerformClick();
                // The price is read back from the database, not from the form, so this proves OK
                // saved it.
                Assert.Equal(150.0, Convert.ToDouble(Scalar(file, "SELECT Price FROM ServicePost WHERE Number = 7")));
                Assert.False(form.Visible);
                Assert.True(form.valueChanged);
            }
        }

        [Fact]
        public void AnAmountThatIsNoNumberOrNegativeBecomesOne()
        {
            // The form is neither shown nor connected: only the Leave handler runs.
            using (var form = new ChangeBillPost { boolLoadFinished = true })
            {
                var amount = form.Controls.Find("textBoxAmount", true)[0];
                MethodInfo leave = typeof(ChangeBillPost).GetMethod("textBoxAmount_Leave", Any);
                // A negative number and text that is no number both end as "1".
                foreach (string text in new[] { "-3", "abc" })
                {
                    amount.Text = text;
                    leave.Invoke(form, new object[] { amount, EventArgs.Empty });
                    Assert.Equal("1", amount.Text);
                }
            }
        }
    }
}
