# A harmless mistake of each group G2-G9 between good actions; each is sent once its predecessor has ended.
exec 3> replies.txt
run() {
  echo "start $1"
  while read -r line; do
    echo "$line" >&3
    case "$line" in "succeeded $1"|"failed $1"|error*) return;; esac
  done
}
for action in "CreatePlace(Tavern, Tavern)" "CreatePlace(Yard, Tavern)" "CreateCharacter(Tom, B)" "CreateCharacter(Anna, A)" \
  "SetPosition(Tom, Tavern)" "SetPosition(Anna, Tavern)" "Sit(Anna, Tavern.Chair)" \
  "CreateCharacter(Bob, Z)" "CreateItem(Gem, Gem)" "SetClothing(Tom, Pirate)" "SetHairStyle(Tom, Mohawk)" \
  "WalkTo(Tom, Yard.Table)" "Take(Tom, Anna)" "Sit(Tom, Tavern.Chair)" "Attack(Tom, Tom)" \
  "CreateEffect(Tom, sparkles)" "PlaySound(Trumpet)" "StopSound(Trumpet)" "SetCameraMode(Zoom)" \
  "Face(Tom, Camera)" "Enter(Tom)" "Give(Anna, Tom)" "Projectile(Tom, Yard.Table, red)" \
  "SetPosition(Tom, Tavern)" "Align(Tom, Tavern.Table)" "WalkToSpot(Anna, 303, 0, 0.5)" "Wave(Tom)" "Quit()"; do
  run "$action"
done
