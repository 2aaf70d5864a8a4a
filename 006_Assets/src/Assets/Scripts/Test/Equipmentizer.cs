using Renlavex.Extensions;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace Renlavex.Test
{
    [ExecuteInEditMode]
    public class Equipmentizer : MonoBehaviour
    {
        #if UNITY_EDITOR
        [CustomEditor(typeof(Equipmentizer))]
        public class ObjectBuilderEditor : Editor
        {
            public override void OnInspectorGUI()
            {
                DrawDefaultInspector();

                Equipmentizer myScript = (Equipmentizer) target;
                if (GUILayout.Button("Retarget Bones"))
                {
                    
                    myScript.RetargetBones();
                    
                }
            }
        }
        #endif
        // The skinned mesh whose skeleton the equipment is mapped onto.
        public SkinnedMeshRenderer target;
        public CapsuleCollider[] BodyColliders;
        void OnValidate()
        {
            if (!target)
                target = GetComponentInChildren<SkinnedMeshRenderer>();
        }
        
        public void RetargetBones()
        {
            if (!target) return;
            CombineSkeletons();
            MapBonesToTarget();
            DeleteUnusedBones();
        }

        private void DeleteUnusedBones()
        {
        }

        private void MapBonesToTarget()
        {
            var meshes = GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var renderer in meshes)
            {
                if (renderer == target) continue;
                
                if (renderer.rootBone != target.rootBone)
                {
                    if (renderer.rootBone) renderer.rootBone.gameObject.SetActive(false);
                    renderer.rootBone = target.rootBone;
                }
                Transform[] fixedBones = new Transform[renderer.bones.Length];
                for (int i = 0; i < renderer.bones.Length; i++)
                {
                    GameObject bone = renderer.bones[i].gameObject;
                    fixedBones[i] = target.rootBone.Find(bone.name, true);

                    if (!fixedBones[i] && bone.name == target.rootBone.name) fixedBones[i] = target.rootBone;
                    
                    Debug.Assert(fixedBones[i], $"Unable to map bone \"{bone.name}\" to target skeleton.");
                }

                renderer.bones = fixedBones;
            }
        }

        private void CombineSkeletons()
        {
            var meshes = GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var renderer in meshes)
            {
                if (renderer == target) continue;
                foreach (var bone in renderer.bones)
                    if (!target.rootBone.Find(bone.name, true))
                        CopyBone(bone, renderer.rootBone, target);
            }
        }

        private void CopyBone(Transform bone, Transform rootBone, SkinnedMeshRenderer to)
        {
            if (bone == rootBone) return;
            if (bone.parent == rootBone)
                CopyBone(bone, to.rootBone);
            else if (!to.rootBone.Find(bone.parent.name, true))
                CopyBone(bone.parent, rootBone, to);
            
            CopyBone(bone, to.rootBone.Find(bone.parent.name, true));
        }

        private void CopyBone(Transform bone, Transform newParent)
        {
            if (newParent == null || newParent.Find(bone.name))
                return;
            var newBone = Instantiate(bone.gameObject);
            newBone.name = bone.name;
            newBone.transform.SetParent(newParent);
            newBone.transform.position = bone.position;
            newBone.transform.rotation = bone.rotation;
            newBone.transform.localScale = bone.localScale;
        }
    }
}
