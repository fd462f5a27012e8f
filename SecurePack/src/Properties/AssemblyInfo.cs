using System.Reflection;
using System.Runtime.InteropServices;

// Verze odpovídá Version.thisVersionString, se kterou porovnává kontrola aktualizací.
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.12.0.0")]
[assembly: AssemblyFileVersion("1.12.0.0")]
