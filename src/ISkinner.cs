/*
 * Interface with skinid, changeskin and addMeToControl; IntParam is a one-int delegate.
 */
using UnityEngine;

public delegate void IntParam(int n);

public interface ISkinner {
	int skinid { get ;}
	void changeskin(int id);
	void addMeToControl();
}
