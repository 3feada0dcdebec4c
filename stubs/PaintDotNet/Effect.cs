// Stand-in for Paint.NET (the host program that loads the plugin, not rebuilt here):
// what an effect plugin derives from, and what tells the host how to list it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PaintDotNet.Effects
{
    [Flags]
    public enum EffectFlags
    {
        Configurable = 1
    }

    // the menu that the host lists an effect under
    public enum EffectCategory
    {
        Adjustment
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EffectCategoryAttribute : Attribute
    {
        public EffectCategoryAttribute(EffectCategory category)
        {
            Category = category;
        }

        public EffectCategory Category { get; }
    }

    // an effect's settings, made and changed by its dialog
    public abstract class EffectConfigToken
    {
    }

    public abstract class Effect
    {
        protected Effect(string name, Image image, string subMenuName, EffectFlags flags)
        {
            Name = name;
            Image = image;
            SubMenuName = subMenuName;
            Flags = flags;
        }

        public string Name { get; }

        public Image Image { get; }

        public string SubMenuName { get; }

        public EffectFlags Flags { get; }

        public abstract EffectConfigDialog CreateConfigDialog();

        // the host calls this once with the token and surfaces before it renders
        public void SetRenderInfo(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            OnSetRenderInfo(parameters, dstArgs, srcArgs);
        }

        protected virtual void OnSetRenderInfo(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs)
        {
        }

        public abstract void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length);
    }

    // an effect's dialog: it holds the token and tells the host of each change
    public class EffectConfigDialog : Form
    {
        protected EffectConfigToken theEffectToken;

        public EffectConfigDialog()
        {
            InitialInitToken();
        }

        public event EventHandler EffectTokenChanged;

        // the token that the dialog shows; one that the host sets shows in the controls
        public EffectConfigToken EffectToken
        {
            get
            {
                return theEffectToken;
            }
            set
            {
                theEffectToken = value;
                InitDialogFromToken(value);
            }
        }

        // creates the default token
        protected virtual void InitialInitToken()
        {
        }

        // shows a token in the controls
        protected virtual void InitDialogFromToken(EffectConfigToken effectToken)
        {
        }

        // writes the controls into the token
        protected virtual void InitTokenFromDialog()
        {
        }

        protected void FinishTokenUpdate()
        {
            InitTokenFromDialog();
            EffectTokenChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
