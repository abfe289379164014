// Empty stand-ins for types the scripts name only in using aliases: the UnityScript runtime's BooJS
// and two App42 multiplayer client types.
namespace UnityScript.Lang { public class BooJS { } }
namespace com.shephertz.app42.gaming.multiplayer.client.transformer { public class PlayerIOClientBridge { } }
namespace com.shephertz.app42.gaming.multiplayer.client.util { public class SBJSProxyComponent { } }
