using System.Windows.Forms;
using ColorMixer;
using PaintDotNet.Effects;
using Xunit;

// the dialog's tests open a form: they run under a display (xvfb-run)
public class EffectPluginConfigDialogTests
{
    static T Find<T>(Form dialog, string name) where T : Control
    {
        return (T)dialog.Controls.Find(name, true)[0];
    }

    [Fact]
    public void TheDefaultTokenLeavesThePictureAsItIs()
    {
        using (EffectConfigDialog dialog = new EffectPlugin().CreateConfigDialog())
        {
            EffectPluginTests.AssertLeavesThePictureAsItIs(dialog.EffectToken);
        }
    }

    [Fact]
    public void AChangedControlReachesItsFieldAndTellsTheHost()
    {
        using (EffectConfigDialog dialog = new EffectPlugin().CreateConfigDialog())
        {
            int changes = 0;
            dialog.EffectTokenChanged += delegate { ++changes; };
            Find<NumericUpDown>(dialog, "lightYellow").Value = 30;
            Find<CheckBox>(dialog, "Midtones").Checked = false;

            EffectPluginConfigToken token = (EffectPluginConfigToken)dialog.EffectToken;
            Assert.Equal(30, token.lightYellow);
            Assert.False(token.Midtones);
            Assert.Equal(0, token.lightBase);
            Assert.True(token.Shadows);
            Assert.Equal(2, changes);
        }
    }

    [Fact]
    public void ATokenFromTheHostShowsInTheControlsWhole()
    {
        using (EffectConfigDialog dialog = new EffectPlugin().CreateConfigDialog())
        {
            EffectPluginConfigToken token = new EffectPluginConfigToken { hueRed = -40, satBase = 50, contMagenta = 10, Highlights = false, EffectOn = false };
            dialog.EffectToken = token;

            Assert.Equal(-40, Find<NumericUpDown>(dialog, "hueRed").Value);
            Assert.Equal(50, Find<NumericUpDown>(dialog, "satBase").Value);
            Assert.Equal(10, Find<NumericUpDown>(dialog, "contMagenta").Value);
            Assert.False(Find<CheckBox>(dialog, "Highlights").Checked);
            Assert.False(Find<CheckBox>(dialog, "EffectOn").Checked);
            // showing it wrote none of its half-shown values back
            Assert.Same(token, dialog.EffectToken);
            Assert.Equal(50, token.satBase);
            Assert.Equal(10, token.contMagenta);
        }
    }

    [Fact]
    public void OkAndCancelCloseTheDialog()
    {
        using (EffectConfigDialog dialog = new EffectPlugin().CreateConfigDialog())
        {
            dialog.Shown += delegate { ((Button)dialog.AcceptButton).PerformClick(); };
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
        }
        using (EffectConfigDialog dialog = new EffectPlugin().CreateConfigDialog())
        {
            dialog.Shown += delegate { ((Button)dialog.CancelButton).PerformClick(); };
            Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
        }
    }
}
