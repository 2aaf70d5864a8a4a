/// <type>Character</type>
/// <type>Character</type>
/// <type>Item</type>
class Give {}
