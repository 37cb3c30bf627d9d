using System.Runtime.CompilerServices;

// the tests reach the client's internal classes (controller, main form, resources)
[assembly: InternalsVisibleTo("SelroRex.Tests")]
