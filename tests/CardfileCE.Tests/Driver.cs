using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CardfileCE.Tests
{
    /// <summary>
    /// Drives a shown frmMain as a user would. Menu items are clicked through Form.Menu, and each
    /// modal dialog is answered from a timer that finds it among the open forms, in the order the
    /// answers were queued.
    /// </summary>
    public class Driver : IDisposable
    {
        public frmMain Main = new frmMain();
        private Queue<KeyValuePair<string, Action<Form>>> _answers = new Queue<KeyValuePair<string, Action<Form>>>();
        private List<string> _unanswered = new List<string>();
        private Timer _timer = new Timer();
        private int _waited = 0;

        public Driver()
        {
            _timer.Interval = 50;
            _timer.Tick += new EventHandler(Tick);
            _timer.Start();
            Main.Show();
            Application.DoEvents();
        }

        public ListView List
        {
            get { return (ListView)Main.Controls[0]; }
        }

        public Cards Deck
        {
            get { return Field<Cards>(Main, "_cards"); }
        }

        /// <summary>
        /// Queues the answer to the next modal form whose class is named formType.
        /// </summary>
        public void Answer(string formType, Action<Form> answer)
        {
            _answers.Enqueue(new KeyValuePair<string, Action<Form>>(formType, answer));
        }

        public MenuItem Item(params string[] path)
        {
            Menu menu = Main.Menu;
            MenuItem item = null;
            foreach (string text in path)
            {
                item = null;
                foreach (MenuItem mi in menu.MenuItems)
                    if (mi.Text.Replace("&", "").Replace("...", "") == text)
                        item = mi;
                Assert.NotNull(item);
                menu = item;
            }
            return item;
        }

        /// <summary>
        /// A user cannot click a disabled item, so neither can this.
        /// </summary>
        public void Click(params string[] path)
        {
            MenuItem item = Item(path);
            Assert.True(item.Enabled, string.Join(" > ", path) + " is disabled");
            item.PerformClick();
        }

        public void Select(int row)
        {
            List.Items[row].Selected = true;
            Application.DoEvents();
        }

        /// <summary>
        /// Double-clicking a row raises ItemActivate on the selected row.
        /// </summary>
        public void Activate(int row)
        {
            Select(row);
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(List, new object[] { EventArgs.Empty });
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Type(object owner, string textBox, string text)
        {
            Field<TextBox>(owner, textBox).Text = text;
        }

        public static void Press(Form form, string button)
        {
            foreach (Control c in form.Controls)
            {
                if (c is Button && c.Visible && c.Text.Replace("&", "") == button)
                {
                    ((Button)c).PerformClick();
                    return;
                }
            }
            Assert.Fail("no button " + button + " on " + form.GetType().Name);
        }

        /// <summary>
        /// Answers a file dialog by typing the path as its file name and pressing Open or Save.
        /// </summary>
        public static Action<Form> FileName(string path, string button)
        {
            return delegate(Form dialog)
            {
                foreach (Control c in dialog.Controls)
                    if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                        c.Text = path;
                Press(dialog, button);
            };
        }

        private void Tick(object sender, EventArgs e)
        {
            Form[] forms = new Form[Application.OpenForms.Count];
            ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
            foreach (Form form in forms)
            {
                if (!form.Modal || !form.Visible)
                    continue;
                if (_answers.Count > 0 && _answers.Peek().Key == form.GetType().Name)
                {
                    _waited = 0;
                    _answers.Dequeue().Value(form);
                }
                else if (++_waited > 100)
                {
                    // a dialog nobody expected would hang the run, so it is cancelled and noted
                    _waited = 0;
                    _unanswered.Add(form.GetType().Name);
                    form.DialogResult = DialogResult.Cancel;
                }
                return;
            }
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
            Main.Dispose();
            Assert.Empty(_unanswered);
            Assert.Empty(_answers);
        }
    }
}
