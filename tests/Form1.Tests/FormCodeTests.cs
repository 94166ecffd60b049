using System;
using SelmeNo;
using SIGNCAPLib;
using Xunit;

public class FormCodeTests
{
    readonly FormCode form = new FormCode(null);
    readonly string template = AppContext.BaseDirectory + "template.xml";

    /// <summary>
    /// The pad settings are statics, so every pad instance the form creates sees them.
    /// </summary>
    string Sign(short attachedPadType, byte[] drawing)
    {
        PadSignotecSignatureDeviceClass.AttachedPadType = attachedPadType;
        PadSignotecSignatureDeviceClass.Drawing = drawing;
        form.Open(template, "CTRL1_5");
        form.Click("CTRL1_5");
        // The my prefix resolves through the namespaces that Open copied from the template's root.
        return form.MainDataSource.SelectSingleNode("//my:Signature", form.NamespaceManager).InnerText;
    }

    [Fact]
    public void OpeningRaisesStartupAndClosingRaisesShutdown()
    {
        string raised = "";
        form.Startup += (sender, e) => raised += "Startup;";
        form.Shutdown += (sender, e) => raised += "Shutdown;";
        form.Open(template, "CTRL1_5");
        Assert.Equal("Startup;", raised);
        form.Close();
        Assert.Equal("Startup;Shutdown;", raised);
    }

    [Theory]
    [InlineData((short)101)]
    [InlineData((short)112)]
    public void SignWritesTheDrawingIntoSignature(short attachedPadType)
    {
        byte[] drawing = { 137, 80, 78, 71 };
        Assert.Equal(Convert.ToBase64String(drawing), Sign(attachedPadType, drawing));
    }

    [Fact]
    public void WhenCaptureFailsTheFormStaysUnsigned()
    {
        // The stub's Capture throws when the attached type differs from the one set, or when the
        // drawing is null, so Signature must stay empty.
        Assert.Equal("", Sign(0, new byte[] { 1 }));
        Assert.Equal("", Sign(101, null));
    }
}
