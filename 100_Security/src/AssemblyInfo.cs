using System.Runtime.CompilerServices;

// The tests drive the OEM password strategies, which are internal to this part.
[assembly: InternalsVisibleTo("Tests")]
