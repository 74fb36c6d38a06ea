// Stand-in for ex2D's exLayer and exLayerMng: the tree of draw layers (parent, ordered children) and the
// manager on the camera that renumbers the layers' draw depth after they are marked dirty.
using System.Collections.Generic;
using UnityEngine;

public class exLayer : MonoBehaviour
{
	[SerializeField] exLayer parent_;
	public List<exLayer> children = new List<exLayer>();
	/// <summary>Draw order given by the manager: the position of the layer in a walk of the tree.</summary>
	public int depth;
	public bool isDirty;

	/// <summary>Setting it moves the layer to the end of the new parent's children.</summary>
	public exLayer parent
	{
		get { return parent_; }
		set
		{
			if (parent_ == value) return;
			Detach();
			if (value != null) value.children.Add(this);
			parent_ = value;
		}
	}

	/// <summary>Makes layer a child of this one at that index of the children.</summary>
	public void InsertAt(int index, exLayer layer)
	{
		if (layer == null) return;
		layer.Detach();
		index = Mathf.Clamp(index, 0, children.Count);
		children.Insert(index, layer);
		layer.parent_ = this;
	}

	/// <summary>Marks the layer for renumbering by the manager at the root of its tree.</summary>
	public void Dirty()
	{
		isDirty = true;
		exLayer root = this;
		while (root.parent_ != null) root = root.parent_;
		exLayerMng mng = root as exLayerMng;
		if (mng != null) mng.AddDirtyLayer(this);
	}

	void Detach()
	{
		if (parent_ != null) parent_.children.Remove(this);
		parent_ = null;
	}

	void OnDestroy()
	{
		Detach();
	}
}

public class exLayerMng : exLayer
{
	public readonly List<exLayer> dirtyLayers = new List<exLayer>();

	public void AddDirtyLayer(exLayer layer)
	{
		if (layer != null && !dirtyLayers.Contains(layer)) dirtyLayers.Add(layer);
	}

	void LateUpdate()
	{
		if (dirtyLayers.Count == 0) return;
		int next = 0;
		Number(this, ref next);
		foreach (exLayer l in dirtyLayers)
			if (l != null) l.isDirty = false;
		isDirty = false;
		dirtyLayers.Clear();
	}

	static void Number(exLayer layer, ref int next)
	{
		layer.depth = next++;
		layer.children.RemoveAll(c => c == null);
		foreach (exLayer c in layer.children) Number(c, ref next);
	}
}
