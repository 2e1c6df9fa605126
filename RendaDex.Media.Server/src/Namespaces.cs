// Namespaces that the server's files name in their usings and call nothing in.
namespace RendaDex.Media.Common { }
namespace RendaDex.Media.Client.Net { }
namespace RendaDex.Media.Server.Common { }
