/*
 * Contract for a UI element wrapper giving get and set access to its colour, text, size and local
 * position, rotation and scale, and get access to its GameObject; SetLocalRotation takes a Vector3
 * while GetLocalRotation returns a Quaternion.
 */
using UnityEngine;

public interface InterfaceElement
{
	GameObject GetGameObject();

	Color GetColor();

	void 	SetColor(Color color);

	string	GetText();

	void	SetText(string text);

	Vector3 GetSize();

	void	SetSize(Vector3 size);

	Vector3 GetLocalPosition();

	void	SetLocalPosition(Vector3 localPos);

	Quaternion GetLocalRotation();

	void	  SetLocalRotation(Vector3 localRot);

	Vector3 GetLocalScale();

	void	SetLocalScale(Vector3 localScale);
}
