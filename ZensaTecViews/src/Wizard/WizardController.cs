using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace ZensaTec.Wizard
{
    /// <summary>
    /// Moves between the wizard's steps, shown one at a time in a content control.
    /// </summary>
    public class WizardController
    {
        private readonly ContentControl _host;
        private readonly Dictionary<String, IWizardSubviewController> _views = new Dictionary<String, IWizardSubviewController>();

        /// <summary>
        /// Constructor
        /// </summary>
        public WizardController(ContentControl host)
        {
            _host = host;
            StateData = new Dictionary<String, object>();
        }

        /// <summary>
        /// Data that the steps hand on to each other.
        /// </summary>
        public Dictionary<String, object> StateData { get; private set; }

        /// <summary>
        /// Makes a step reachable under its name.
        /// </summary>
        public void RegisterView(String name, IWizardSubviewController view)
        {
            _views[name] = view;
        }

        /// <summary>
        /// Shows the step named under the next-state key going forward, or the previous-state key going back.
        /// </summary>
        public void SetNextState(WizardDirection dir)
        {
            String key = dir == WizardDirection.kWizardDirectionForward ? WizardStateKeys.KNRNextStateKey : WizardStateKeys.KNRPreviousStateKey;
            IWizardSubviewController view = _views[(String)StateData[key]];
            view.PreloadView(dir);
            _host.Content = view.View;
            view.PostloadView(dir);
        }
    }
}
