using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Alravio.Tests")]
