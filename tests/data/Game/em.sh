# A small experience manager for the game's start: sends actions, records the game's replies in replies.txt.
exec 3> replies.txt
echo "start CreatePlace(Home, Home)"
echo "start CreateCharacter(Player, B)"
echo "start SetPosition(Player, Home)"
echo "start CheckVersion(1.3)"
echo "start Wait(1)"
echo "start Foo(1)"
echo "start CreatePlace(Home, Home)"
echo "start CheckVersion(0.9)"
echo "@a log line"
echo "Error x"
echo 'start ShowList(Player, "Goods, and more")'
while read -r line; do
  echo "$line" >&3
  case "$line" in
    "succeeded Wait(1)") echo "start Wait(10)";;
    "started Wait(10)") echo "stop Wait(10)";;
    "failed Wait(10)") echo "start Wait(20)";;
    "started Wait(20)") echo "start Reset()";;
    "failed Reset()") echo "start Quit()";;
  esac
done
