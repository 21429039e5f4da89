// Stand-in for Prime31's MiniJSON (P31RestKit.MiniJSON, outside plug-in, not in the repository): the game only names its namespace.
namespace P31RestKit.MiniJSON { }
