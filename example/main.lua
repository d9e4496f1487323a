-- Uses each binding once or more; the host hands the scene objects to it as globals.
print("channel", MySDK.GetChanelID(), "exit dialog", MySDK.IsChannelHasExitDialog())
MySDK.DoLogin("1", "player", "token", function(answer)
  print("login answer", answer, "loginFlag", MySDK.loginFlag)
end)
MySDK.DoPay(6, "order-1", "60 gems", "gems", "1", "server-1", "role-1", "player", "1", "", "",
  function(answer) print("pay answer", answer) end)
MySDK.OnTDCustomEvent("example", "started")

counter:StartTweenValue(0, 5, 1, function(value) print("counter", value) end)

-- The overlay follows the hole as it moves.
LuaTween.MoveLocalTo(mask1.transform, {x = 100, y = 120, z = 0}, 2, 3, function()
  print("hole moved to", mask1.transform.localPosition.x, mask1.transform.localPosition.y)
end)
LuaTween.PunchTo(mask2.transform, {x = 0, y = 30, z = 0}, 1, function() print("punch done") end)
LuaTween.ScaleTo(spine.transform, 2, 1, 2, function() print("scaled to", spine.transform.localScale.x) end)
LuaTween.RotateLocalToDelay(sprite.transform, {x = 0, y = 0, z = 180}, 0.5, 0, 0, 2, function()
  print("rotated twice to", sprite.transform.localEulerAngles.z)
end)
LuaTween.GradualNum(label.transform, 0, 100, 1, function() print("number counted") end)
LuaTween.GradualSlider(slider.transform, 0, 1, 1, function() print("slider filled") end)
LuaTween.FadeTo(panel, 1, 0, 1, 0, function() print("panel faded") end)
LuaTween.FadeOutGraphic(image, 1, 0.5, function() print("image faded") end)
LuaTween.FadeOutSprite(sprite, 1, 0, function() print("sprite faded") end)
LuaTween.FadeOutSpine(spine.transform, 1, 0, function() print("spine faded") end)
LuaTween.DelayCall(3, function() print("three seconds passed") end)
