using System.Runtime.CompilerServices;

// The tests check the bin ranges, conversions and availability rules, which are internal to this part.
[assembly: InternalsVisibleTo("Tests")]
