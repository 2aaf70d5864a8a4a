/// <type>Character</type>
/// <type>Place</type>
class WalkTo {}
