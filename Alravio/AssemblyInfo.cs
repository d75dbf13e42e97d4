using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("AlravioIDSWS")]
[assembly: InternalsVisibleTo("Alravio.UI")]
[assembly: InternalsVisibleTo("Alravio.Tests")]
