/*
 * Adds three editor menu commands that work on the project's asset selection. Select Reverse
 * Dependencies scans every asset path in the project and keeps each asset whose dependency list
 * contains the path of a selected asset. It copies a tab-separated table of those pairs to the
 * system clipboard, then replaces the selection with the depending assets. Selection to Text logs
 * the selected assets' paths and GUIDs to the console and puts the path list on the clipboard.
 * Custom Code ignores the current selection and selects the assets loaded from a fixed list of
 * paths. The commands share no state: each reads or writes the editor's global selection, and the
 * first two also overwrite the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEditor;
using UnityEngine;


/// <summary>
/// Holds only static menu handlers and is never instantiated here. Unity finds each handler through
/// its MenuItem attribute, so the methods can stay private (the default when no access modifier is
/// written).
/// </summary>
public class SelectReverseDepencies
{
	/// <summary>
	/// One found reverse-dependency pair, kept in discovery order so the selection array built at
	/// the end lines up with the rows written to the clipboard text.
	/// </summary>
	private class Dependency
	{
		/// <summary>
		/// Path of the selected asset that the other asset depends on, as returned by
		/// GUIDToAssetPath. It is written for each pair but not read again in this method.
		/// </summary>
		public string objectPath;
		/// <summary>
		/// The loaded main asset at the depending path; these objects become the new editor
		/// selection.
		/// </summary>
		public UnityEngine.Object dependant;
	}

	/// <summary>
	/// The menu label sits under the Assets menu. The search calls GetDependencies once per project
	/// asset for every selected asset. With 10,000 assets and 3 selected that is 30,000 calls, and
	/// each call walks dependencies recursively.
	/// </summary>
	[MenuItem("Assets/Select Reverse Dependencies [Slow]")]
	static void SelectReverseDependencies()
	{
		// Selection is compared by path rather than by object, because GetDependencies returns
		// paths and the match below is a plain string comparison.
		var paths = new List<string>();
		// Only assets selected in the project view have GUIDs here. With nothing selected the list
		// stays empty, the scan finds no pairs, and the selection is cleared at the end.
		foreach (string guid in Selection.assetGUIDs)
		{
			paths.Add(AssetDatabase.GUIDToAssetPath(guid));
		}

		// Collects every matching pair, including repeats. An asset that depends on two selected
		// assets is added twice, once per selected path.
		var dependencies = new List<Dependency>();

		// Header row of a two-column tab-separated table. Each match appends one line in the form
		// depending path, tab, depended-on path.
		string output = "Object\tDepends On\n";
		// The outer loop covers every path the asset database knows, whether or not anything is
		// selected. An empty selection therefore still walks the whole project, only with an inner
		// loop that does nothing.
		foreach (var path in AssetDatabase.GetAllAssetPaths())
		{
			// For each project asset, every selected path is tested in turn. So pairs come out
			// grouped by project asset, and within one asset they follow the selection order.
			foreach (string selectedPath in paths)
			{
				// The one-argument GetDependencies is recursive, so indirect users also match. If
				// a prefab uses a material that uses a texture, selecting the texture reports both
				// the material and the prefab. The dependency array is rebuilt for every selected
				// path rather than reused, which multiplies the cost by the selection size.
				// Contains here is the LINQ extension on the returned string array and compares
				// strings exactly.
				if (AssetDatabase.GetDependencies(path).Contains(selectedPath))
				{
					// GetDependencies lists an asset's own path among its dependencies, so without
					// this check every selected asset would report itself. Only exact self-matches
					// are skipped. If selected asset B depends on selected asset A, then B is
					// still added and stays in the new selection.
					if (path != selectedPath)
					{
							// The depending asset is loaded as its main object here, during the
							// scan, so the selection can be built later without looking paths up
							// again.
							dependencies.Add(new Dependency()
							{
								objectPath = selectedPath,
								dependant = AssetDatabase.LoadAssetAtPath<UnityEngine.Object>(path)
							});
							
							// Example row: if Assets/P.prefab depends on a selected Assets/M.mat,
							// the text gains the line Assets/P.prefab, a tab, Assets/M.mat, and a
							// newline. Repeated concatenation copies the whole string each time,
							// so very large result sets grow the cost of building the text.
							output += path + "\t" + selectedPath + "\n";
					}
				}
			}
		}
		
		// The clipboard is overwritten even when no pairs were found, leaving just the header
		// line.
		EditorGUIUtility.systemCopyBuffer = output;
		
		// The array is sized to the pair count, not to the number of distinct assets, so duplicate
		// pairs put the same object into the selection more than once.
		UnityEngine.Object[] selectionResult = new UnityEngine.Object[dependencies.Count];
		// Copies in list order, so selection index i matches the i-th data row of the clipboard
		// text.
		for (int i = 0; i < selectionResult.Length; i++)
		{
			// Only the depending object is carried into the selection. The depended-on path is
			// dropped at this point.
			selectionResult[i] = dependencies[i].dependant;
		}
		
		// Replaces the whole selection. The originally selected assets remain selected only when
		// one of them depends on another selected asset, as traced above for A and B.
		Selection.objects = selectionResult;
	}

	/// <summary>
	/// %t binds the standard editor shortcut Ctrl+T (Cmd+T on macOS) to this command, in addition
	/// to the menu entry.
	/// </summary>
	[MenuItem("Assets/Selection to Text %t")]
	static void SelectionToText()
	{
		// Header line, followed by one selected asset path per line in the order
		// Selection.assetGUIDs returns them.
		string output = "Paths\n";
		// With no project-view selection, both the log and the clipboard receive only the header
		// line.
		foreach (string guid in Selection.assetGUIDs)
		{
			// Folders selected in the project view have GUIDs too, so their paths appear in the
			// list alongside file paths.
			string path = AssetDatabase.GUIDToAssetPath(guid);
			// Newline-terminated, so the text ends with a trailing line break after the last path.
			output += path + "\n";
		}
		
		// Each list goes to the console as a single log entry rather than one entry per asset.
		Debug.Log(output);
		// The clipboard takes the path list before output is reused. Strings are immutable, so
		// reassigning output below leaves the clipboard holding the paths, and the GUID list is
		// only logged.
		EditorGUIUtility.systemCopyBuffer = output;

		// The same variable is reused for a second list with its own header. This list starts from
		// scratch and does not include the path text.
		output = "GUIDs\n";
		// The selection is read a second time for the GUID list. Each GUID is written as given,
		// one per line.
		foreach (string guid in Selection.assetGUIDs)
		{
			output += guid + "\n";
		}

		// Logged only. Nothing after this line changes the clipboard, so it still holds the path
		// list.
		Debug.Log(output);
	}

	/// <summary>
	/// Does not read the current selection at all. It always selects the same set of assets,
	/// whatever is selected when it runs.
	/// </summary>
	[MenuItem("Assets/Custom Code")]
	static void CustomCode()
	{
		// Paths are taken verbatim and must match asset database paths exactly, including case and
		// extension. The list mixes file paths with bare folder paths that have no extension, and
		// each entry is loaded the same way below.
		string[] paths = new string[]
		{
			"Assets/Downloaded Assets/Castle_pack/Foliage/Castle_vine.fbx",
			"Assets/Downloaded Assets/Castle_pack/Foliage/Castle_vine_single.fbx",
			"Assets/Downloaded Assets/Castle_pack/Foliage/Vegetation.shader",
			"Assets/Downloaded Assets/Castle_pack/Mobile assets/Castle_wall_90_mobile.fbx",
			"Assets/Downloaded Assets/Castle_pack/Props/Banner.fbx",
			"Assets/Downloaded Assets/Castle_pack/Props/Bench.fbx",
			"Assets/Downloaded Assets/Castle_pack/Props/Materials/Castle_banner.mat",
			"Assets/Downloaded Assets/Castle_pack/Structures/Castle_Bridge.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Castle_Keep_ceiling.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Castle_Keep_onedoor.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Castle_Pillar.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Castle_entrance.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Castle_gate.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Castle_wall.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Castle_wall_90.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Castle_wall_stairs.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Eagle.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Materials/Eagle_statue.mat",
			"Assets/Downloaded Assets/Castle_pack/Structures/Materials/castle_roof.mat",
			"Assets/Downloaded Assets/Castle_pack/Structures/Materials/castle_trims.mat",
			"Assets/Downloaded Assets/Castle_pack/Structures/Materials/castle_wall.mat",
			"Assets/Downloaded Assets/Castle_pack/Structures/Materials/castle_wood.mat",
			"Assets/Downloaded Assets/Castle_pack/Structures/Pont_levis.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Pont_levis_closed.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Wood_fence.fbx",
			"Assets/Downloaded Assets/Castle_pack/Structures/Wood_fence_short.fbx",
			"Assets/Downloaded Assets/Castle_pack/Textures/Castle_Banners.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/Castle_foliage.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/Castle_wall.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/Dirt.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/Eagle.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/Foliage_noise.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/Sea.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/Wood.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/cliff_overlay.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/cliffs.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/roof.tga",
			"Assets/Downloaded Assets/Castle_pack/Textures/trims.tga",
			"Assets/Downloaded Assets/Castle_pack/cliffs/Materials/Cliff.mat",
			"Assets/Downloaded Assets/Castle_pack/cliffs/Materials/Sea.mat",
			"Assets/Downloaded Assets/Castle_pack/cliffs/cliff_A.fbx",
			"Assets/Downloaded Assets/Castle_pack/cliffs/cliff_bent.fbx",
			"Assets/Downloaded Assets/Castle_pack/cliffs/cliff_bent_B.fbx",
			"Assets/Downloaded Assets/Castle_pack/cliffs/cliff_small.fbx",
			"Assets/Downloaded Assets/Castle_pack/floors/Materials/castle_floor.mat",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Materials/VillageAlpha.mat",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Materials/VillageDirt01.mat",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Materials/VillageGrass02.mat",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/BuildingsPurple/AwningPurple.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/BuildingsPurple/BuildingSquarePurple.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/Anvil.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/BarrelDarkOpen.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/CampFire.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/CellarDoor.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/DoorSingle1.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/FishMarket01.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/FishRack.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/ForgeStone.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/HayPile.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/Lamp.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/Logs.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/MarketFruit.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/RoadTile.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/SignPole.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/SignWeapon.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/Stool.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/Wagon.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/WindowSquare03.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Models/Props/WindowSquare05.FBX",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Shaders/StandardSpecular_2Sided.shader",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Textures/ATLAS_13.png",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Textures/Emissive.png",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Textures/terrain1_cobblestone.png",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Textures/terrain2_dirt.png",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Textures/terrain3_grass.png",
			"Assets/Downloaded Assets/Fantasy Village Assets/Sources/Textures/village_terrain_grass.png",
			"Assets/Downloaded Assets/Fantasy props/mesh/Materials/fantasy props - textures.mat",
			"Assets/Downloaded Assets/Fantasy props/mesh/Materials/texture-alpha.mat",
			"Assets/Downloaded Assets/Fantasy props/mesh/coin-single.FBX",
			"Assets/Downloaded Assets/Fantasy props/mesh/gem-blue.FBX",
			"Assets/Downloaded Assets/Fantasy props/mesh/potion purple big.FBX",
			"Assets/Downloaded Assets/Fantasy props/textures/fantasy props - textures.png",
			"Assets/Downloaded Assets/Fantasy props/textures/texture-alpha.psd",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Bench01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Bridge02.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/BridgeBlock01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Bucket02.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Bush01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Cart01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Chest01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Clover02.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Creeper01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Fence06.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Fence08.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Firewood01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Merchant01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Merchant02.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Merchant03.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/MiningCamp02.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Plant18.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Rock07.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Rock08.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Rock09.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Rock11.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Rock19.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Rock25.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Rock26.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Rock27.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Sign04.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Sign05.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Stone04.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Stump01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Table01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Tree01.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Tree02.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Tree16.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Tree29.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Tree35.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Tree36.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Tree38.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Tree39.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Tree41.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/FBX/Trunk08.fbx",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Coniferous01Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Coniferous02Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Decidious01Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Decidious04Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Decidious05Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Decidious06Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Manmade02Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Manmade03Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Manmade04Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/No Name.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Plants01Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Rocks01Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/StandardDoubleSided.shader",
			"Assets/Downloaded Assets/Fantasy-Environment/Materials/Stone01Diffuse.mat",
			"Assets/Downloaded Assets/Fantasy-Environment/Prefabs/Vegetation/Tree01.prefab",
			"Assets/Downloaded Assets/Fantasy-Environment/Prefabs/Vegetation/Tree02.prefab",
			"Assets/Downloaded Assets/Fantasy-Environment/Prefabs/Vegetation/Tree05.prefab",
			"Assets/Downloaded Assets/Fantasy-Environment/Prefabs/Vegetation/Tree195.prefab",
			"Assets/Downloaded Assets/Fantasy-Environment/Prefabs/Vegetation/Tree196.prefab",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Coniferous01Diffuse.tga",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Coniferous01Normal.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Coniferous01Specular.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Coniferous02Diffuse.tga",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Decidious01Diffuse.tga",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Decidious01Normal.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Decidious03Specular.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Decidious04Diffuse.tga",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Decidious05Diffuse.tga",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Decidious06Diffuse.tga",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade01Diffuse.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade01Normal.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade01Specular.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade02Diffuse.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade02Normal.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade03Diffuse.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade03Normal.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade04Diffuse.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade04Emissive.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade04Metallic.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Manmade04Normal.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Plants01Diffuse.tga",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Plants01Normal.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Rocks01Diffuse.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Rocks01Normal.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Stone01Diffuse.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Stone01Normal.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Trunk01Diffuse.jpg",
			"Assets/Downloaded Assets/Fantasy-Environment/Textures/Trunk01Normal.jpg",
			"Assets/Downloaded Assets/FarlandSkies/Demo/DemoScene.unity",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Materials/GroundTexture.mat",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Materials",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Models/GroundPlane.fbx",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Models",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Scripts/Player/FPSWalkerEnhanced.cs",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Scripts/Player",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Scripts/Skybox/SkyboxChanger.cs",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Scripts/Skybox/SkyboxRotator.cs",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Scripts/Skybox",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Scripts",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Textures/grid_black_128.psd",
			"Assets/Downloaded Assets/FarlandSkies/Demo/Textures",
			"Assets/Downloaded Assets/FarlandSkies/Demo",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_01_Midday/CloudyCrown_Midday.mat",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_01_Midday/Textures/CloudyCrown_Midday_Back.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_01_Midday/Textures/CloudyCrown_Midday_Down.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_01_Midday/Textures/CloudyCrown_Midday_Front.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_01_Midday/Textures/CloudyCrown_Midday_Left.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_01_Midday/Textures/CloudyCrown_Midday_Right.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_01_Midday/Textures/CloudyCrown_Midday_Up.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_01_Midday/Textures",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_01_Midday",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_02_Evening/CloudyCrown_Evening.mat",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_02_Evening/Textures/CloudyCrown_Evening_Back.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_02_Evening/Textures/CloudyCrown_Evening_Down.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_02_Evening/Textures/CloudyCrown_Evening_Front.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_02_Evening/Textures/CloudyCrown_Evening_Left.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_02_Evening/Textures/CloudyCrown_Evening_Right.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_02_Evening/Textures/CloudyCrown_Evening_Up.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_02_Evening/Textures",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_02_Evening",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/CloudyCrown_Midnight.mat",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/Textures/CloudyCrown_Midnight_Back.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/Textures/CloudyCrown_Midnight_Down.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/Textures/CloudyCrown_Midnight_Front.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/Textures/CloudyCrown_Midnight_Left.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/Textures/CloudyCrown_Midnight_Right.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/Textures/CloudyCrown_Midnight_Up.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/Textures",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset/CloudyCrown_Sunset.mat",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset/Textures/CloudyCrown_Sunset_Back.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset/Textures/CloudyCrown_Sunset_Down.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset/Textures/CloudyCrown_Sunset_Front.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset/Textures/CloudyCrown_Sunset_Left.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset/Textures/CloudyCrown_Sunset_Right.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset/Textures/CloudyCrown_Sunset_Up.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset/Textures",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak/CloudyCrown_Daybreak.mat",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak/Textures/CloudyCrown_Daybreak_Back.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak/Textures/CloudyCrown_Daybreak_Down.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak/Textures/CloudyCrown_Daybreak_Front.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak/Textures/CloudyCrown_Daybreak_Left.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak/Textures/CloudyCrown_Daybreak_Right.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak/Textures/CloudyCrown_Daybreak_Up.png",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak/Textures",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak",
			"Assets/Downloaded Assets/FarlandSkies/Skyboxes",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Bed_03.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_scroll1.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_single1.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_single10.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_single14.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_single2.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_single3.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_single4.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_single7.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_single8.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_single9.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Book_single_gr1.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Books_gr1.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Books_gr5.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Books_gr6.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Books_gr7.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Candle1.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Candle2.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Carpet_round3.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Carpet_square1_3.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Chandelier2.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Cloth2.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Cupboard2_1.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Fireplace2.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Furniture10.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Furniture11.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Furniture13.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Ground1_flip.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Ground2.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Materials/Addons1.mat",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Materials/Addons1_alpha.mat",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Materials/Alphas.mat",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Materials/Alphas_alpha.mat",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Materials/Atlas1.mat",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Paint2.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Pillar1.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Pillar11B.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Pottery19.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Wall1_1.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Wall1_2.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/Wall1_3.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Models/curtain3.fbx",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Textures/Addons1.tif",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Textures/Addons1_ms.png",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Textures/Addons1_nmp.tif",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Textures/Alphas.tif",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Textures/Alphas_ms.png",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Textures/Alphas_nmp.tif",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Textures/Atlas1.tif",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Textures/Atlas1_ms.png",
			"Assets/Downloaded Assets/Top-Down Interiors/Origin/Textures/Atlas1_nmp.tif",
			"Assets/Downloaded Assets/Top-Down Interiors/Particles/Materials/Candleflame.mat",
			"Assets/Downloaded Assets/Top-Down Interiors/Particles/Materials/Candleflame.tif"
		};

		// Grows one entry per path, so the selection length always equals the list length, whether
		// or not each load succeeds.
		List<UnityEngine.Object> objects = new List<UnityEngine.Object>();
		// Processes the paths in list order, and the resulting selection keeps that order.
		foreach (var p in paths)
		{
			// LoadAssetAtPath returns the main asset at each path, or null when no asset exists
			// there. A missing path still adds a null entry instead of being skipped.
			objects.Add(AssetDatabase.LoadAssetAtPath<UnityEngine.Object>(p));
		}

		// Replaces the editor selection in one assignment with the loaded objects in the same
		// order as the fixed path list.
		Selection.objects = objects.ToArray();
	}

}
