using System.Reflection;
using System.Runtime.CompilerServices;

// the version the update check compares with the update manifest's
[assembly: AssemblyVersion("1.0.0.0")]

// the tests reach the client's internal classes (controller, main form, resources)
[assembly: InternalsVisibleTo("SelroRex.Tests")]
