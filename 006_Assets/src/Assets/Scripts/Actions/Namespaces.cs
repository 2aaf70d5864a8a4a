// Namespaces that scripts import (using Renlavex.Misc; using Renlavex.Core;) but that hold no types of their own.
namespace Renlavex.Misc { }
namespace Renlavex.Core { }
