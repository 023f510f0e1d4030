/*
 * Declares one parameterless callback, incentivizeUsers, that implementing classes supply for
 * callers to invoke.
 */
using UnityEngine;

namespace SelteMex
{
interface IuserInIcentivizedCallback
{
	void incentivizeUsers();
}
}
