// Lets the client stand-in read the company database directly (its own item form).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SAPbouiCOM")]
