# Runs the story actions G2-G9 one after another, each once its predecessor has ended (one marked & is sent without
# waiting, so it runs alongside the next); records the game's replies.
exec 3> replies.txt
run() {
  echo "start $1"
  while read -r line; do
    echo "$line" >&3
    case "$line" in "succeeded $1"|"failed $1"|error*) return;; esac
  done
}
for action in "CreatePlace(Tavern, Tavern)" "CreateCharacter(Tom, D)" "CreateCharacter(Anna, C)" \
  "CreateItem(Coin, Coin)" "CreateItem(Sword, Sword)" "CreateItem(Potion, Potion)" \
  "SetPosition(Tom, Tavern)" "SetPosition(Anna, Tavern.Corner)" "SetPosition(Coin, Tavern.Table)" "SetPosition(Potion, Anna)" \
  "SetCameraFocus(Tom)" "SetCameraMode(Track)" "SetCameraBlend(1)" \
  "SetClothing(Tom, Peasant)" "SetHairStyle(Tom, Short_Beard)" "SetHairColor(Tom, Brown)" "SetEyeColor(Tom, Blue)" \
  "SetSkinColor(Tom, 5)" "SetExpression(Tom, Happy)" \
  "WalkTo(Tom, Tavern.Corner)" "WalkToSpot(Anna, 302, 0, 1)" "Face(Tom, Anna)" "LookAt(Tom, Anna)" \
  "WalkTo(Tom, Tavern.Table)" "Align(Tom, Tavern.Table)" "MoveAway(Tavern.Table)" "StopMovement(Tom)" \
  "Exit(Tom, Tavern.Door)" "Enter(Tom, Tavern.Door)" \
  "Give(Anna, Potion, Tom)" "Put(Tom, Potion, Tavern.Table)" "Pickup(Anna, Potion, Tavern.Table)" "PutDown(Anna, Potion)" \
  "Pocket(Tom, Sword)" "Unpocket(Tom, Sword)" "Draw(Tom, Sword)" "Sheathe(Tom, Sword)" \
  "OpenFurniture(Tom, Tavern.Door)" "CloseFurniture(Tom, Tavern.Door)" "HideFurniture(Tavern.Bed)" "ShowFurniture(Tavern.Bed)" \
  "Sleep(Anna, Tavern.Bed)" "StandUp(Anna)" "Kneel(Tom)" \
  "Wave(Tom)" "Clap(Anna)" "Laugh(Tom)" "Dance(Anna)" "DanceTogether(Tom, Anna)" "Drink(Tom)" \
  "Attack(Tom, Anna)" "Bash(Tom, Tavern.Door)" "Cast(Anna, Tom, blue)" "Projectile(Anna, Tom)" "Die(Anna)" "Revive(Anna)" \
  "CreateEffect(Tom, heart)" "EnableEffect(Tom, Aura)" "DisableEffect(Tom, Aura)" "Particle(Tom, poof)" \
  "PlaySound(ATTACK1, Tom, true)" "StopSound(ATTACK1, Tom)" "SetCameraMode(Focus)" \
  "&SetCameraFocus(Anna)" "Wait(0.1)" "Sit(Anna, Tavern.Chair)" "Take(Tom, Coin)" "Quit()"; do
  case "$action" in "&"*) echo "start ${action#&}";; *) run "$action";; esac
done
