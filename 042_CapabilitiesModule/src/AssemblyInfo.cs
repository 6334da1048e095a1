using System.Runtime.CompilerServices;

// The tests check the parsing rules and capability tables, which are internal to this part.
[assembly: InternalsVisibleTo("Tests")]
