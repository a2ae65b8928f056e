using System.Windows.Forms;

namespace CS_Scale_Check_MC3100_WCF.My
{
    // The default form instances of Visual Basic's My.Forms: each is created on first use, and
    // created again once the old one is disposed.
    internal static class MyProject
    {
        internal static readonly MyForms Forms = new MyForms();

        internal sealed class MyForms
        {
            private Form1 m_Form1;
            private WaitDialog m_WaitDialog;
            private SelectServerForm m_SelectServerForm;
            private InputUserForm m_InputUserForm;

            public Form1 Form1 { get { return Create(ref m_Form1); } }
            public WaitDialog WaitDialog { get { return Create(ref m_WaitDialog); } }
            public SelectServerForm SelectServerForm { get { return Create(ref m_SelectServerForm); } }
            public InputUserForm InputUserForm { get { return Create(ref m_InputUserForm); } }

            private static T Create<T>(ref T Instance) where T : Form, new()
            {
                if (Instance == null || Instance.IsDisposed)
                {
                    Instance = new T();
                }
                return Instance;
            }
        }
    }
}
