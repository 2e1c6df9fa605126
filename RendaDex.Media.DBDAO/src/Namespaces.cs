// Namespaces that the DAOs' files name in their usings and call nothing in.
namespace RendaDex.Media.Model.Order { }
