// Stand-in for the Stores namespace that five scripts import and use nothing from.
namespace Stores { }
