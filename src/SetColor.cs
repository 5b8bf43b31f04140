/*
 * An empty StateMachineBehaviour that adds nothing to animator states.
 */
using UnityEngine;

public class SetColor : StateMachineBehaviour
{

}
