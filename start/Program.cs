// The ERP's start. No part of the first commit holds a Main, a subclass of ApplicationInitializer<T> or a
// concrete main window: this is the shortest start that sets the program's own start sequence going.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.View;
using Optima.Common.View.BackgroundJobs;
using Optima.Common.View.Login;
using Optima.Common.View.MainViewInterfaces;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;

namespace OptimaStart
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            new StartInitializer().Initialize(args);
        }
    }

    /// <summary>
    /// The start sequence of 014 with this main window; 014's CommonViewInit registers its screens, lookups and jobs.
    /// </summary>
    public class StartInitializer : ApplicationInitializer<MainView>
    {
        protected override MainView CreateMainView
        {
            get
            {
                var view = new MainView(viewContext);
                // The alerts (background jobs report through them) sit over the main window once it is initialized.
                view.Initialized += (s, e) => CreateAlertManager();
                return view;
            }
        }

        /// <summary>log4net.config beside the exe, whatever the working directory.</summary>
        protected override string Log4netConfigFileName
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, base.Log4netConfigFileName); }
        }

        protected override IModuleViewInit[] ViewInits
        {
            get { return new IModuleViewInit[] { new CommonViewInit() }; }
        }
    }

    /// <summary>
    /// The shell window, with the main-window presenter of 013. Once shown it opens the login view; it is the
    /// IOptimaViewCreator through which registered screens are opened by their ViewId.
    /// </summary>
    public class MainView : OpBaseMainView, IBaseMainView, IOptimaViewCreator
    {
        public MainView(ViewContext context) : base(context)
        {
            // The MDI parent the screens open in (OpBaseMainView's MdiPanel is its MdiClient).
            IsMdiContainer = true;
            // The shell's own ribbon (the forms' ribbons merge into it); OpBaseMainView's designer has none.
            Controls.Add(new Optima.Common.View.WinForms.Controls.OpRibbon());
            AttachPresenter(new BaseMainPresenter<MainView>(this));
            AfterInitializeComponent();
        }

        public StartupParameters StartupParameters { get; set; }

        public Action<IConfigTreeBuilder> BuildConfigTree { get; set; }

        /// <summary>After a login (past its licence check) the ERP's background jobs start, with 013's job context.</summary>
        public void OnLoginSuccessful()
        {
            OptimaContext.Instance.BackgroundJobScheduler.Start(new FullBackgroundJobContext(OptimaContext.Instance, Context.AlertManager, Context.ViewManager));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            var login = (ILoginView)CreateView((int)ViewId.LoginView);
            login.LoginSuccessful += (s, a) => OnLoginSuccessful();
            ShowView(login);
        }

        public void Show(int ViewId)
        {
            ShowView(CreateView(ViewId));
        }

        public object CreateView(int ViewId)
        {
            return Context.ViewManager.CreateView((ViewId)ViewId);
        }

        public void ShowView(object view)
        {
            Context.ViewManager.ShowDialog(this, (Form)view);
        }

        public void InvokeMethod(object view, string method)
        {
            Invoke(view, method);
        }

        public void InvokeMethodP1(object view, string method, object param1)
        {
            Invoke(view, method, param1);
        }

        public void InvokeMethodP2(object view, string method, object param1, object param2)
        {
            Invoke(view, method, param1, param2);
        }

        public void InvokeMethodP3(object view, string method, object param1, object param2, object param3)
        {
            Invoke(view, method, param1, param2, param3);
        }

        public void InvokeMethodP4(object view, string method, object param1, object param2, object param3, object param4)
        {
            Invoke(view, method, param1, param2, param3, param4);
        }

        private static void Invoke(object view, string method, params object[] args)
        {
            view.GetType().InvokeMember(method, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, view, args);
        }
    }
}
