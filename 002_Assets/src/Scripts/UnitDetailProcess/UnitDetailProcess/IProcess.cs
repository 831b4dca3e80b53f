using UnityEngine;

public interface IProcess {
	string MessageString { get; }
	bool ProtectButtonState { set; }

	void InitReference(Transform root);
	void UnitSelect(DataUnitBase selectUnit);
}
