/*
 * Holds one control, help provider and topic between calls, so a form must call InitParams before
 * SetHelpParams. SetHelpParams then points the provider at the help file, opens the stored topic
 * by its id and turns on F1 help for that control.
 */
using System.Windows.Forms;

namespace NetStorm.FacadeObjects
{
    /// <summary>
    /// Points a form's help provider at the help file and the form's topic.
    /// </summary>
    public static class HelpSettings
    {
        private static Control control;
        private static HelpProvider helpProvider;
        private static string topicId;

        public static void InitParams(Control ctl, HelpProvider provider, string topic)
        {
            control = ctl;
            helpProvider = provider;
            topicId = topic;
        }

        public static void SetHelpParams()
        {
            helpProvider.HelpNamespace = Global.getHelpFilePath();
            helpProvider.SetHelpNavigator(control, HelpNavigator.TopicId);
            helpProvider.SetHelpKeyword(control, topicId);
            helpProvider.SetShowHelp(control, true);
        }
    }
}
