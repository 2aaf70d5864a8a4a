# An experience manager for the interface: sets a scene up, answers the player's input with interface actions (as the
# story's Medium.Database does) and records the game's replies in replies.txt.
exec 3> replies.txt
echo "start CreatePlace(Home, Home)"
echo "start CreateCharacter(Player, B)"
echo "start CreateCharacter(Grandmother, G)"
echo "start CreateItem(Medicine, Bottle)"
echo "start SetPosition(Player, Home)"
echo "start SetPosition(Grandmother, Home)"
echo "start SetLeft(Nobody)"
echo "start ShowList(Player)"
while read -r line; do
  printf '%s\n' "$line" >&3
  case "$line" in
    "input Selected Credits") echo "start ShowCredits()";;
    "input Close Credits") echo "start HideCredits()";;
    "input Selected Start")
      echo "start SetCameraMode(follow)"; echo "start SetCameraFocus(Player)"; echo "start HideMenu()"; echo "start FadeIn()"
      echo "start EnableInput()"; echo "start SetNarration(LEFT click on a highlighted character. RIGHT click to choose an action.)"
      echo "start ShowNarration()";;
    "input Close Narration")
      echo "start HideNarration()"; echo 'start EnableIcon(Talk, talk, Grandmother, "Talk to grandmother", true)'
      echo 'start EnableIcon(Hug, hand, Grandmother, "Hug her", false)';;
    "input Talk Grandmother")
      if [ -z "$talked" ]; then
        talked=1; echo "start SetLeft(Player)"; echo "start SetRight(Grandmother)"
        printf '%s\n' 'start SetDialog("I am growing weaker, go to the market.\n[Grandma|I will not let you down, Grandma!]")'
        echo "start ShowDialog()"
      else echo "start HideNarration()"; echo "start FadeOut()"; fi;;
    "input Selected Grandma") echo "start HideDialog()";;
    "input Key Inventory")
      echo "start ClearList()"; echo 'start AddToList(Medicine, "Medicine")'
      echo 'start EnableIcon(Buy, Buy, Medicine, "Buy Medicine", True)'; echo "start ShowList(Player, Inventory)";;
    "input Buy Medicine") echo "start HideList()";;
    "input Hug Grandmother") echo "start DisableInput()";;
    "input Key Interact") back=1; echo "start EnableInput()";;
    "succeeded EnableInput()") [ -n "$back" ] && echo "start SetNarration(Input is back)" && echo "start ShowNarration()";;
    "succeeded FadeOut()") echo "start Quit()";;
  esac
done
