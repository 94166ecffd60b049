// Does InfoPath's part: sets up the pad stand-in, opens the form, clicks Sign, prints the form's data.
#:project ../src/Form1/Form1.csproj
using SelmeNo;
using SIGNCAPLib;

// args are the template path, the attached pad type and the drawing file.
PadSignotecSignatureDeviceClass.AttachedPadType = short.Parse(args[1]);
PadSignotecSignatureDeviceClass.Drawing = File.ReadAllBytes(args[2]);
var form = new FormCode(null);
form.Open(args[0], "CTRL1_5");
form.Click("CTRL1_5");
Console.WriteLine(form.MainDataSource.OuterXml);
form.Close();
