// Namespaces that the plug-in's files name in their usings and call nothing in.
namespace RendaDex.Media.Validation { }
namespace RendaDex.Media.Serialization.SerializableModel { }
namespace RendaDex.Media.Model.NetWork.Filter { }
