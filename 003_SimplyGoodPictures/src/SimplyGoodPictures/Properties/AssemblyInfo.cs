using Ralbevel.ApplicationAssembly;

// The licensing component model of the program: the buy-now screen takes its licence data from
// RegSys4 (BralaNia 4) because of this attribute on the entry assembly.
[assembly: AssemblyBralaNiaVersion(BRALANIAMODEL.BralaNiaModelVersion4)]
