using UnityEngine;

namespace MUModule.Story
{
}
